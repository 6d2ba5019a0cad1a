/*
 * Backs the story page: it takes the story's address from the navigation parameter and offers a
 * command that hashes the web page at that address and reports the outcome in a dialog. The
 * hashing and dialog services come in through the constructor, and the address is read once, when
 * the view model is built.
 */
using Shared.Commanding;
using Shared.Services;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Shared.ViewModels
{
    internal class StoryPageViewModel : ViewModelBase
    {
        private INavigationService _navigationService;
        private IWebPageHashingService _hashingService;
        private IDialogService _dialogService;
        private ICommand _hashStoryCommand;
        private string _storyUrl;

        public StoryPageViewModel(INavigationService navigationService, IWebPageHashingService hashingService, IDialogService dialogService)
        {
            _navigationService = navigationService;
            _hashingService = hashingService;
            _hashStoryCommand = new SimpleCommand(OnHashStoryCommand);
            _dialogService = dialogService;
            InitialiseObservableProperties();
        }

        public void InitialiseObservableProperties()
        {
            // The parameter is the story Url that StoryViewModel passed to Navigate, so this must
            // run while that page is on top of the navigation stacks.
            StoryUrl = _navigationService.CurrentPageNavigationParameter;
        }

        public string StoryUrl
        {
            get
            {
                return _storyUrl;
            }

            set
            {
                SetProperty(ref _storyUrl, value);
            }
        }

        public ICommand HashStoryCommand
        {
            get
            {
                return _hashStoryCommand;
            }

            set
            {
                SetProperty(ref _hashStoryCommand, value);
            }
        }

        /// <summary>
        /// The dialog appears once the hash for StoryUrl is available, or with the error if fetching
        /// or hashing the page fails. The command parameter is passed through unchanged as the
        /// dialog context.
        /// </summary>
        private async void OnHashStoryCommand(object parameter)
        {
            string hash;
            try
            {
                hash = await _hashingService.GetHashCodeForWebPageUrlAsync(StoryUrl);
            }
            catch (Exception e)
            {
                // Any failure is shown as the exception message in place of a hash, so no
                // exception from the hashing call leaves this async void handler.
                hash = e.Message;
            }
            _dialogService.ShowDialog(parameter, "Web Page Hash", hash);
        }
    }
}
