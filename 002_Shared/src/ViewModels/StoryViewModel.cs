/*
 * Wraps one NewsStory for display in the search results and offers a command that opens that
 * story's page, passing the story's Url as the navigation parameter.
 */
using Shared.Commanding;
using Shared.Constants;
using Shared.Services;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Shared.ViewModels
{
    public class StoryViewModel : ViewModelBase
    {
        private NewsStory _story;
        private ICommand _viewStoryCommand;
        private INavigationService _navigationService;

        public StoryViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            _viewStoryCommand = new SimpleCommand(OnViewStoryCommand);
        }

        public NewsStory Story
        {
            get
            {
                return _story;
            }

            set
            {
                SetProperty(ref _story, value);
            }
        }

        public ICommand ViewStoryCommand
        {
            get
            {
                return _viewStoryCommand;
            }

            set
            {
                SetProperty(ref _viewStoryCommand, value);
            }
        }

        private void OnViewStoryCommand()
        {
            // Story must be set before this runs. StoryPageViewModel reads this Url back as
            // CurrentPageNavigationParameter.
            _navigationService.Navigate(Pages.Story, Story.Url);
        }
    }
}
