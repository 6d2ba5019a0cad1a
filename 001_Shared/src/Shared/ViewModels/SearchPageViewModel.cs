/*
 * Holds the search page state for binding: a topic, the story list built from news results, and a
 * busy flag. Setting NewsTopic starts a search, whether the value comes from the search command,
 * from saved page state or from the navigation parameter. Each search is numbered, so only the
 * newest one updates Stories, the saved topic and IsBusy.
 */
using Shared.Commanding;
using Shared.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Shared.ViewModels
{
    //
    // This ViewModel represents the searchable list of stories for a topic,
    // displayed on the search page
    //
    class SearchPageViewModel : ViewModelBase
    {
        private INavigationService _navigationService;
        private INewsService _newsService;
        private ICommand _searchCommand;
        /// <summary>
        /// Called once per result, so every story gets its own StoryViewModel.
        /// </summary>
        private Func<StoryViewModel> _storyViewModelFactory;
        private bool _isBusy;
        private List<StoryViewModel> _stories;
        private static readonly string STATE_KEY = "currentTopic";

        private string _searchText;
        private string _newsTopic;
        private bool _acceptingSearchInput;
        /// <summary>
        /// Counts the searches started; Search compares its own number with this to tell whether a
        /// later search has begun.
        /// </summary>
        private int _searchCount;

        public SearchPageViewModel(INewsService newsService, INavigationService navigationService, Func<StoryViewModel> storyViewModelFactory)
        {
            this._newsService = newsService;
            this._navigationService = navigationService;
            this._storyViewModelFactory = storyViewModelFactory;
            _searchCommand = new SimpleCommand(OnSearchCommand);
        }

        public string NewsTopic
        {
            get => _newsTopic;
            set
            {
                SetProperty(ref _newsTopic, value, nameof(NewsTopic));
                // Search runs even when the value is unchanged, so assigning the same topic again
                // fetches the results again.
                Search();
            }
        }

        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value, nameof(SearchText));
        }

        public List<StoryViewModel> Stories
        {
            get => _stories;
            set => SetProperty(ref _stories, value, nameof(Stories));
        }

        public ICommand SearchCommand
        {
            get => _searchCommand;
            set => SetProperty(ref _searchCommand, value, nameof(SearchCommand));
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value, nameof(IsBusy));
        }

        public bool AcceptingSearchInput
        {
            get => _acceptingSearchInput;
            set => SetProperty(ref _acceptingSearchInput, value, nameof(AcceptingSearchInput));
        }

        private void OnSearchCommand()
        {
            if (AcceptingSearchInput && !string.IsNullOrEmpty(this.SearchText))
            {
                NewsTopic = SearchText;
                SearchText = string.Empty;
            }

            // The command toggles: the first call opens input, and the next submits the text if
            // there is any and closes input; with empty text it only closes.
            AcceptingSearchInput = !AcceptingSearchInput;
        }

        private async void Search()
        {
            // Example: searches 1 and 2 overlap; when 1 finishes, _searchCount is 2, so it returns
            // without touching Stories, and its finally block leaves IsBusy for search 2 to clear.
            var search = ++_searchCount;
            Stories = null;
            IsBusy = true;
            try
            {
                // An empty reply gives null, which lists no stories.
                var results = await _newsService.SearchNewsAsync(NewsTopic) ?? new List<NewsStory>();
                // A later search has started, and its results belong on the page instead.
                if (search != _searchCount)
                {
                    return;
                }
                Stories = results.Select(story => { var vm = _storyViewModelFactory(); vm.Story = story; return vm; }).ToList();
                // The topic is stored only after a successful search, so a restored page repeats
                // the last completed search.
                _navigationService.CurrentPageSavedState[STATE_KEY] = NewsTopic;
            }
            catch (Exception)
            {
                // A failed search lists no stories and stores no topic.
            }
            finally
            {
                if (search == _searchCount)
                {
                    IsBusy = false;
                }
            }
        }

        public void InitialiseObservableProperties()
        {
            Stories = new List<StoryViewModel>();
            // A saved topic takes precedence over the navigation parameter.
            if (_navigationService.CurrentPageSavedState.ContainsKey(STATE_KEY))
            {
                NewsTopic = (string)_navigationService.CurrentPageSavedState[STATE_KEY];
            }
            else
            {
                NewsTopic = _navigationService.CurrentPageNavigationParameter;
            }
        }
    }
}
