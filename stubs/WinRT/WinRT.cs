// Stand-in for the Windows Phone runtime (Windows.* namespaces): an application started through its
// callback, its window, a frame of pages, message dialogs and the phone's hardware back button.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.ApplicationModel.Activation;

namespace Windows.ApplicationModel.Activation
{
    public class LaunchActivatedEventArgs
    {
    }
}

namespace Windows.UI.Xaml
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        /// <summary>
        /// Runs the callback, which creates the app, then launches the app.
        /// </summary>
        public static void Start(Action callback)
        {
            callback();
            Current.OnLaunched(new LaunchActivatedEventArgs());
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }
    }

    public class Window
    {
        public static Window Current { get; } = new Window();

        public object Content { get; set; }

        public bool Visible { get; private set; }

        public void Activate() => Visible = true;
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Page
    {
        public object DataContext { get; set; }
    }

    /// <summary>
    /// A frame that caches no pages: each navigation, forward or back, creates a new page.
    /// </summary>
    public class Frame
    {
        readonly Stack<Type> backStack = new Stack<Type>();

        public object Content { get; private set; }

        public bool CanGoBack => backStack.Count > 0;

        public bool Navigate(Type sourcePageType, object parameter)
        {
            if (Content != null)
            {
                backStack.Push(Content.GetType());
            }
            Content = Activator.CreateInstance(sourcePageType);
            return true;
        }

        public void GoBack() => Content = Activator.CreateInstance(backStack.Pop());
    }
}

namespace Windows.UI.Popups
{
    public class MessageDialog
    {
        public MessageDialog(string content, string title)
        {
            Content = content;
            Title = title;
        }

        /// <summary>
        /// The dialog on the screen, until the user closes it.
        /// </summary>
        public static MessageDialog Shown { get; set; }

        public string Content { get; }

        public string Title { get; }

        public Task ShowAsync()
        {
            Shown = this;
            return Task.CompletedTask;
        }
    }
}

namespace Windows.Phone.UI.Input
{
    public class BackPressedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public static class HardwareButtons
    {
        public static event EventHandler<BackPressedEventArgs> BackPressed;

        /// <summary>
        /// Presses the back key and returns whether the app handled it.
        /// </summary>
        public static bool PressBack()
        {
            var args = new BackPressedEventArgs();
            BackPressed?.Invoke(null, args);
            return args.Handled;
        }
    }
}
