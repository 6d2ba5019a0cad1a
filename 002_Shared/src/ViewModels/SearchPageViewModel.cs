/*
 * Backs the news search page: it holds the current topic, runs a news search whenever the topic is
 * set, and exposes the results as StoryViewModels for binding. At construction the topic comes
 * from the current page's saved state if one is stored there, and from the navigation parameter
 * otherwise; setting it starts the first search. The search command toggles a text entry mode, and
 * on the second press the typed text becomes the new topic. Each finished search stores its topic
 * in the page's saved state, so a later construction can restore it.
 */
using Shared.Commanding;
using Shared.Constants;
using Shared.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Shared.ViewModels
{
    internal class SearchPageViewModel : ViewModelBase
    {
        private INavigationService _navigationService;
        private INewsService _newsService;
        private ICommand _searchCommand;
        private Func<StoryViewModel> _storyViewModelFactory;
        private bool _isBusy;
        private List<StoryViewModel> _stories;
        private string _searchText;
        private string _newsTopic;
        private bool _acceptingSearchInput;
        /// <summary>
        /// Numbers each search. A search whose number is no longer the latest discards its results
        /// and leaves IsBusy alone.
        /// </summary>
        private int _searchCount;

        private static readonly string STATE_KEY = "currentTopic";

        public SearchPageViewModel(INewsService newsService, INavigationService navigationService, Func<StoryViewModel> storyViewModelFactory)
        {
            _newsService = newsService;
            _navigationService = navigationService;
            _storyViewModelFactory = storyViewModelFactory;
            _searchCommand = new SimpleCommand(OnSearchCommand);
            // Runs last because setting NewsTopic here starts a search, and that search uses the
            // news service, factory and navigation service assigned above.
            InitialiseObservableProperties();
        }
        public string NewsTopic
        {
            get
            {
                return _newsTopic;
            }

            set
            {
                SetProperty(ref _newsTopic, value);
                // Search runs on every set, even when SetProperty finds the value unchanged.
                Search();
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                SetProperty(ref _searchText, value);
            }
        }

        public List<StoryViewModel> Stories
        {
            get
            {
                return _stories;
            }

            set
            {
                SetProperty(ref _stories, value);
            }
        }

        public ICommand SearchCommand
        {
            get
            {
                return _searchCommand;
            }

            set
            {
                SetProperty(ref _searchCommand, value);
            }
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            set
            {
                SetProperty(ref _isBusy, value);
            }
        }

        public bool AcceptingSearchInput
        {
            get
            {
                return _acceptingSearchInput;
            }

            set
            {
                SetProperty(ref _acceptingSearchInput, value);
            }
        }

        private void OnSearchCommand()
        {
            // The first press opens input (false to true). The second press takes non-empty text
            // as the topic and closes input, while empty text just closes it.
            if (AcceptingSearchInput)
            {
                if (!string.IsNullOrEmpty(SearchText))
                {
                    NewsTopic = SearchText;
                    SearchText = string.Empty;
                }
            }

            AcceptingSearchInput = !AcceptingSearchInput;
        }

        private async void Search()
        {
            // Example: searches 1 and 2 overlap, leaving _searchCount at 2. When search 1
            // finishes, its stories are dropped and IsBusy stays true until search 2 finishes.
            var search = ++_searchCount;
            Stories = null;
            IsBusy = true;
            try
            {
                // An empty reply gives null, which lists no stories.
                var stories = await _newsService.SearchNewsAsync(NewsTopic) ?? new List<NewsStory>();
                // A later search has started, and its results belong on the page instead.
                if (search != _searchCount)
                {
                    return;
                }
                Stories = stories.Select(story =>
                {
                    // Each story gets a fresh view model from the factory, so each has its own
                    // view command.
                    var storyViewModel = _storyViewModelFactory();
                    storyViewModel.Story = story;
                    return storyViewModel;
                }).ToList();

                _navigationService.CurrentPageSavedState[STATE_KEY] = NewsTopic;
            }
            catch (Exception)
            {
                // A failed search lists no stories and saves no topic.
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

            // If topic exists in state cache
            // restore state from cache.
            if (_navigationService.CurrentPageSavedState.ContainsKey(STATE_KEY))
            {
                NewsTopic = (string)_navigationService.CurrentPageSavedState[STATE_KEY];
            }
            // else, navigate new page.
            else
            {
                NewsTopic = _navigationService.CurrentPageNavigationParameter;
            }
        }
    }
}
