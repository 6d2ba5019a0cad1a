/*
 * Wraps one NewsStory for display in the search results and offers a command that navigates to the
 * story page. The story's URL becomes the navigation parameter, which StoryPageViewModel reads as
 * its StoryUrl.
 */
using Shared.Commanding;
using Shared.Constants;
using Shared.Services;
using System.Windows.Input;

namespace Shared.ViewModels
{
    //
    // This ViewModel represents the presented of a NewsStory
    // within the context of a NewsList
    //
    public class StoryViewModel : ViewModelBase
    {
        private NewsStory _story;
        private ICommand _viewStoryCommand;
        private INavigationService _navigationService;

        public StoryViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
            _viewStoryCommand = new SimpleCommand(OnViewStoryCommand);
        }

        public NewsStory Story
        {
            get => _story;
            set => SetProperty(ref _story, value, nameof(Story));
        }

        public ICommand ViewStoryCommand
        {
            get => _viewStoryCommand;
            set => SetProperty(ref _viewStoryCommand, value, nameof(ViewStoryCommand));
        }

        private void OnViewStoryCommand()
        {
            // Story must be set before the command runs; SearchPageViewModel sets it right after
            // creating each instance.
            this._navigationService.Navigate(Pages.Story, Story.Url);
        }
    }
}
