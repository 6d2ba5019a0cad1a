using Shared;
using Shared.Services;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace PhoneNewsApp
{
    /// <summary>
    /// The application: its root frame opens on the search page, as SearchActivity does on Android.
    /// </summary>
    public class App : Application
    {
        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            var rootFrame = new Frame();
            var navigationService = GlobalServices.Instance.ResolveService<INavigationService>();
            navigationService.RootContext = rootFrame;
            navigationService.Navigate(Shared.Constants.Pages.Search, "google");
            Window.Current.Content = rootFrame;
            Window.Current.Activate();
        }
    }
}
