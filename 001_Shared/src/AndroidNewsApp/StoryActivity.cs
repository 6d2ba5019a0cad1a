using Android.App;
using Android.Widget;
using Android.OS;
using Android.Webkit;
using Shared.ViewModels;
using Shared.Constants;
using Shared;
using Shared.Services;

namespace AndroidNewsApp
{
	/// <summary>
	/// An activity to show details of a selected news story.
	/// </summary>
	[Activity (Label = "@string/STORY_TITLE", MainLauncher = false)]
	public class StoryActivity : Activity
	{
		// The view model for this activity.
		StoryPageViewModel viewModel;

		/// <summary>
		/// Hook on page creation.
		/// </summary>
		/// <param name="bundle">Bundle.</param>
        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.StoryPage);

			LocateViewModelAndBindUI();
		}


		// Locate the view model, bind to view elements, and initialise view model values.
		void LocateViewModelAndBindUI()
		{
			var vml = new ViewModelLocator();
			// The "as" cast yields null if the located model has another type, and the next line
			// would then throw.
			viewModel = vml[Pages.Story] as StoryPageViewModel;

			// We need to handle this binding manually.
			viewModel.PropertyChanged += (s, e) =>
			{
				// The handler is attached before InitialiseObservableProperties runs, so the first
				// StoryUrl change is already caught and the page loads.
				if (e.PropertyName == "StoryUrl")
				{
					var webView = FindViewById<WebView>(Resource.Id.webView);
					// Setting a plain WebViewClient keeps link navigation inside the WebView
					// instead of handing it to an external browser.
					webView.SetWebViewClient(new WebViewClient());
					webView.LoadUrl(viewModel.StoryUrl);
				}
			};

			// Hook into the UI events.
			FindViewById<ImageButton>(Resource.Id.btnHash).Click += (s, e) =>
				{
					// The activity is passed as the command parameter, which the command can use
					// as its UI context.
					viewModel.HashStoryCommand.Execute(this);
				};
			
			viewModel.InitialiseObservableProperties();
		}
	}
}
