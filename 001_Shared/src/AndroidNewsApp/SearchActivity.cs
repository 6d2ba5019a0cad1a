using Android.App;
using Android.Widget;
using Android.OS;
using Shared.ViewModels;
using Shared.Constants;
using Shared.Services;
using Shared;
using System.ComponentModel;
using AndroidNewsApp.Utility;
using Android.Views;

namespace AndroidNewsApp
{
	/// <summary>
	/// An activity to search news stories and display results.
	/// </summary>
	[Activity (Label = "@string/APP_TITLE", MainLauncher = true, Icon = "@drawable/icon")]
	public class SearchActivity : Activity
	{
		// The view model for this activity.
		SearchPageViewModel viewModel;

		/// <summary>
		/// Hook on page creation.
		/// </summary>
		/// <param name="bundle">Bundle.</param>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.SearchPage);

			// Tell the navigation system about the current activity (so our ViewModel has the root context class for navigation)
			var navigationService = GlobalServices.Instance.ResolveService<INavigationService>();
			// RootContext must be set before Navigate, because navigation uses it as the platform
			// context.
			navigationService.RootContext = this;
			// This runs on every OnCreate, so a recreated activity navigates to the search page
			// again with the same parameter.
			navigationService.Navigate(Pages.Search, "google");

			LocateViewModelAndBindUI();
		}

		// Locate the view model, bind to view elements, and initialise view model values.
		void LocateViewModelAndBindUI()
		{
			var vml = new ViewModelLocator();
			viewModel = vml[Pages.Search] as SearchPageViewModel;
			
			// Hook into the UI events.
			FindViewById<EditText>(Resource.Id.txtSearch).TextChanged += (s, e) =>
				{
					// Every keystroke pushes the full current text, so SearchText always mirrors
					// the box.
					viewModel.SearchText = e.Text.ToString();
				};

			FindViewById<ImageButton>(Resource.Id.btnSearch).Click += (s, e) =>
				{
					viewModel.SearchCommand.Execute(null);
				};

			FindViewById<ListView>(Resource.Id.listView).ItemClick += (s, e) =>
				{
					// The position indexes Stories directly, so it relies on the adapter showing
					// that same list in the same order.
					viewModel.Stories[e.Position].ViewStoryCommand.Execute(null);
				};

			// We need to handle these bindings manually.
			viewModel.PropertyChanged += (s, e) =>
				{
					if (e.PropertyName == "IsBusy")
					{
						HandleManualIsBusyBinding();
					}
					if (e.PropertyName == "NewsTopic")
					{
						HandleManualNewsTopicBinding();
					}
					if (e.PropertyName == "AcceptingSearchInput")
					{
						HandleManualAcceptingSearchInputBinding();
					}
					if (e.PropertyName == "Stories")
					{
						HandleManualStoriesBinding();
					}
					if (e.PropertyName == "SearchText")
					{
						// The search command clears SearchText, and the box follows it.
						FindViewById<EditText>(Resource.Id.txtSearch).Text = viewModel.SearchText;
					}
				};
			viewModel.InitialiseObservableProperties();
		}

		// Handles the manual binding of the AcceptingSearchInput property
		void HandleManualAcceptingSearchInputBinding()
		{
			var textBox = FindViewById<EditText>(Resource.Id.txtSearch);
			// Invisible keeps the box's layout space, so the layout does not shift when input is
			// toggled.
			textBox.Visibility = viewModel.AcceptingSearchInput ? ViewStates.Visible : ViewStates.Invisible;
		}

		// Handles the manual binding of the NewsTopic property
		void HandleManualNewsTopicBinding()
		{
			var label = FindViewById<TextView>(Resource.Id.txtTitle);
			label.Text = viewModel.NewsTopic;
		}

		// Handles the manual binding of the IsBusy property
		void HandleManualIsBusyBinding()
		{
			var progressBar = FindViewById<ProgressBar>(Resource.Id.progBar);
			progressBar.Visibility = viewModel.IsBusy ? ViewStates.Visible : ViewStates.Invisible;
		}

		// Handles the manual binding of the Stories property
		void HandleManualStoriesBinding()
		{
			var resultsListView = FindViewById<ListView>(Resource.Id.listView);
			// A null list clears the adapter rather than leaving old results on screen.
			if (viewModel.Stories == null)
			{
				// If the list of stories is null (for example, it was reset to null)
				// Then we should also relay that to our UI
				resultsListView.Adapter = null;
			}
			else
			{
				// Otherwise, we supply the stories to our custom template ListView adapter. Here we
				// also specify an optional callback action to execute when items in the ListView are
				// populated, so we can bind our UI elements to our data.
				resultsListView.Adapter = new TemplatedArrayAdapter<StoryViewModel>(ApplicationContext, Resource.Layout.SearchPageListItemLayout, viewModel.Stories, (vm, v) =>
				{
					var titleView = v.FindViewById<TextView>(Resource.Id.txtStoryTitle);
					var descriptionView = v.FindViewById<TextView>(Resource.Id.txtStoryDescription);
					var dateView = v.FindViewById<TextView>(Resource.Id.txtStoryDate);
					var sourceView = v.FindViewById<TextView>(Resource.Id.txtStorySource);

					titleView.Text = vm.Story.Title;
					descriptionView.Text = vm.Story.Description;
					sourceView.Text = vm.Story.Source;
					// The date shows as day, short month and two-digit year, for example "5 Mar
					// 14", formatted in the current culture.
					dateView.Text = vm.Story.Date.ToString("d MMM yy");
				});
			}
		}
	}
}
