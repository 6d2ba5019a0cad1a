using Android.App;
using Android.Content;
using System;
using System.Collections.Generic;

namespace Shared.Services
{
    //
    // Concrete implementation of the INavigationService, using
    // activity loading calls on the Android platform
    //
    class NavigationService : INavigationService
    {
        private Stack<string> _parameterStack;
        private Stack<Dictionary<string, object>> _stateStack;

        public NavigationService()
        {
            _parameterStack = new Stack<string>();
            _stateStack = new Stack<Dictionary<string, object>>();
        }

        public object RootContext { get; set; }

        /// <summary>
        /// Both properties use Stack.Peek, which throws InvalidOperationException until Navigate
        /// has been called at least once.
        /// </summary>
        public Dictionary<string, object> CurrentPageSavedState => _stateStack.Peek();
        public string CurrentPageNavigationParameter => _parameterStack.Peek();

        public void Navigate(string pageId, string navigationParameter)
        {
            // The parameter and a fresh empty state dictionary are pushed together, so both stacks
            // keep the same depth.
            this._parameterStack.Push(navigationParameter);
            this._stateStack.Push(new Dictionary<string, object>());

            // Directly instantiate the named activity
            var destinationType = Type.GetType($"AndroidNewsApp.{pageId}Activity");

            // Ignore calls to load the current activity (which is all possible from within the controls)
            var currentActivity = (Android.App.Activity)RootContext;
            // The stacks are pushed even when no activity starts. RootContext must hold the
            // current Activity.
            if (destinationType != currentActivity.GetType())
            {
                currentActivity.StartActivity(destinationType);
            }
        }

        public void GoBack()
        {
        }
    }
}
