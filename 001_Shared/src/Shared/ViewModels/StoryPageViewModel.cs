using Shared.Commanding;
using Shared.Services;
using System;
using System.Windows.Input;

namespace Shared.ViewModels
{
    //
    // This ViewModel represents a story - it's navigation target and web hashing operation
    //
    class StoryPageViewModel : ViewModelBase
    {
        private INavigationService _navigationService;
        private IWebPageHashingService _hashingService;
        private IDialogService _dialogService;

        public StoryPageViewModel(INavigationService navigationService, IWebPageHashingService hashingService, IDialogService dialogService)
        {
            this._navigationService = navigationService;
            this._hashingService = hashingService;
            this._hashStoryCommand = new SimpleCommand(OnHashStoryCommand);
            this._dialogService = dialogService;
        }

        /// <summary>
        /// This must run after Navigate has pushed the story URL onto the parameter stack.
        /// </summary>
        public void InitialiseObservableProperties()
        {
            StoryUrl = _navigationService.CurrentPageNavigationParameter;
        }

        /// <summary>
        /// The command parameter is passed through as the dialog context, so on Android it has to
        /// be the Activity. The dialog appears once the hash has been computed, or with the error
        /// if fetching or hashing the page fails.
        /// </summary>
        private async void OnHashStoryCommand(object parameter)
        {
            string value;
            try
            {
                value = await this._hashingService.GetHashCodeForWebPageUrlAsync(StoryUrl);
            }
            catch (Exception e)
            {
                value = e.Message;
            }
            // The hash value, or the error, is shown as the dialog's message text under a fixed title.
            _dialogService.ShowDialog(parameter, "Web Page Hash", value);
        }

        private string _storyUrl;
        public string StoryUrl
        {
            get => _storyUrl;
            set => SetProperty(ref _storyUrl, value, nameof(StoryUrl));
        }

        private ICommand _hashStoryCommand;
        public ICommand HashStoryCommand
        {
            get => _hashStoryCommand;
            set => SetProperty(ref _hashStoryCommand, value, nameof(HashStoryCommand));
        }
    }
}
