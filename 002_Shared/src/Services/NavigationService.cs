/*
 * Moves the app's root Frame between pages and keeps a navigation parameter and a saved-state
 * dictionary for each page on the back stack. Navigate pushes one entry onto each stack and GoBack
 * pops one from each, so the two stacks stay the same depth. RootContext must be set to the Frame
 * before any navigation.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Windows.Phone.UI.Input;

namespace Shared.Services
{
    internal class NavigationService : INavigationService
    {
        private Stack<string> _parameterStack;
        private Stack<Dictionary<string, object>> _stateStack; 

        public object RootContext { get; set; }

        public NavigationService()
        {
            _parameterStack = new Stack<string>();
            _stateStack = new Stack<Dictionary<string, object>>();

            HardwareButtons.BackPressed += OnHardwareButtonBack;
        }

        public Dictionary<string, object> CurrentPageSavedState
        {
            get
            {
               // Peek throws InvalidOperationException until Navigate has run at least once.
               return _stateStack.Peek();
            }
        }

        public string CurrentPageNavigationParameter 
         {
            get
            {
                return _parameterStack.Peek(); 
            }
        }

        public void Navigate(string pageId, string navigationParameter)
        {
            // These are pushed before the Frame navigates, so a view model built for the new page
            // already reads its own parameter and an empty state dictionary.
            _parameterStack.Push(navigationParameter);
            _stateStack.Push(new Dictionary<string, object>());

            var rootFrame = (Frame)RootContext;
            // A pageId of "Search" resolves to the type PhoneNewsApp.Pages.SearchPage.
            var pageType = Type.GetType(string.Format("PhoneNewsApp.Pages.{0}Page", pageId));

            rootFrame.Navigate(pageType, navigationParameter);
        }

        public void GoBack()
        {
            var rootFrame = (Frame)RootContext;
            if (rootFrame.CanGoBack)
            {
                _stateStack.Pop();
                _parameterStack.Pop();

                rootFrame.GoBack();
            }
        }

        private void OnHardwareButtonBack(object sender, BackPressedEventArgs e)
        {
            var rootFrame = (Frame)RootContext;
            // When there is no page to go back to, the press is left unhandled for the system to
            // deal with.
            if (rootFrame.CanGoBack)
            {
                GoBack();
                e.Handled = true;
            }
        }
    }
}
