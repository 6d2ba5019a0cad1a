using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Shared.Constants;
using Shared.Services;
using Shared.ViewModels;
using Stubs;
using Xunit;

namespace AndroidNewsApp.Tests
{
	public class AndroidNewsAppTests
	{
		// The news stand-in on a free loopback port, where the app's searches go.
		static readonly string server;

		static AndroidNewsAppTests()
		{
			server = NewsServer.Server.Start(0);
			Environment.SetEnvironmentVariable("BING_SEARCH_URL", server);
		}

		// Launches the app on the device stand-in, gives it the commands and returns the last screen.
		static string LastScreen(string commands)
		{
			var output = new StringWriter();
			AndroidDevice.Device.Run(typeof(SearchActivity).Assembly, new StringReader(commands), output);
			var text = output.ToString();
			// Every printed screen starts with "== " and its title, so cutting at the last one
			// keeps only the final screen. With no commands, that is the screen shown after
			// launch.
			return text.Substring(text.LastIndexOf("== "));
		}

		[Fact]
		public void StartSearchesGoogleAndListsItsStories()
		{
			var screen = LastScreen("");

			Assert.StartsWith("== Business News", screen);
			Assert.Contains("progBar (Invisible)", screen);
			Assert.Contains("txtTitle (Visible): google", screen);
			Assert.Contains("txtStoryTitle (Visible): Google shares climb after cloud revenue beats forecasts", screen);
			Assert.Contains("txtStoryDescription (Visible): Competition officials will examine whether Google favours its own shopping results.", screen);
			Assert.Contains("txtStorySource (Visible): Tech Ledger", screen);
			Assert.Contains("txtStoryDate (Visible): 14 Jan 14", screen);
			Assert.DoesNotContain("Oil majors", screen);
		}

		[Fact]
		public void SearchButtonSearchesTheTypedTopicAndAnEmptyBoxOnlyCloses()
		{
			var screen = LastScreen("click btnSearch\ntype txtSearch oil\nclick btnSearch");

			Assert.Contains("txtTitle (Visible): oil", screen);
			// A line ending right after ": " means the box is hidden and its text is empty,
			// because the device prints a text view's text after the colon.
			Assert.Contains("txtSearch (Invisible): \n", screen);
			Assert.Contains("txtStoryTitle (Visible): Brent crude falls as oil supply rises", screen);
			Assert.DoesNotContain("Google", screen);

			// Device.Run clears the activity stack, so this run starts again on the google search.
			screen = LastScreen("click btnSearch\nclick btnSearch");

			Assert.Contains("txtTitle (Visible): google", screen);
			Assert.Contains("txtSearch (Invisible)", screen);
		}

		[Fact]
		public void TappedStoryOpensItsPage()
		{
			var screen = LastScreen("item listView 1");

			Assert.StartsWith("== Story", screen);
			Assert.Contains($"webView (Visible): {server}/stories/a7b91d02-58e3-4f6c-8d21-7c4e9b0a1f36", screen);
		}

		[Fact]
		public async Task HashButtonShowsTheSha1OfTheStoryPage()
		{
			var page = await new HttpClient().GetByteArrayAsync($"{server}/stories/c05e6f73-2b94-4a18-b7d3-95f0e1c2d4a8");

			var screen = LastScreen("item listView 2\nclick btnHash");

			Assert.Contains($"dialog Web Page Hash: {BitConverter.ToString(SHA1.HashData(page))}\n", screen);

			var viewModel = (StoryPageViewModel)new ViewModelLocator()[Pages.Story];
			viewModel.StoryUrl = $"{server}/stories/none";
			var activity = new StoryActivity();
			new UiThread().Run(() => viewModel.HashStoryCommand.Execute(activity));

			Assert.Contains("404", activity.Dialog.Message);
		}

		[Fact]
		public void BackReturnsToTheSearchAsItWas()
		{
			var screen = LastScreen("click btnSearch\ntype txtSearch oil\nclick btnSearch\nitem listView 0\nback");

			Assert.StartsWith("== Business News", screen);
			Assert.Contains("txtTitle (Visible): oil", screen);
			Assert.Contains("txtStoryTitle (Visible): Oil majors raise dividends", screen);
		}

		// A news service that gives the reply the test chooses.
		class NewsReply : INewsService
		{
			readonly Task<List<NewsStory>> reply;

			public NewsReply(Task<List<NewsStory>> reply) => this.reply = reply;

			public Task<List<NewsStory>> SearchNewsAsync(string topic) => reply;
		}

		[Fact]
		public void SearchEndsWhenTheReplyIsEmptyOrFails()
		{
			var navigation = new NavigationService { RootContext = new SearchActivity() };
			navigation.Navigate(Pages.Search, "oil");

			// One reply completes with null and the other faults with an HTTP error. Either way
			// the search must end with IsBusy false.
			foreach (var reply in new[] { Task.FromResult<List<NewsStory>>(null), Task.FromException<List<NewsStory>>(new HttpRequestException()) })
			{
				var viewModel = new SearchPageViewModel(new NewsReply(reply), navigation, null);
				new UiThread().Run(viewModel.InitialiseObservableProperties);

				Assert.False(viewModel.IsBusy);
			}
		}

		[Fact]
		public async Task NewsServiceReadsTheResultsIntoStories()
		{
			var stories = await new BingBusinessNews().SearchNewsAsync("oil");

			Assert.Equal(2, stories.Count);
			Assert.Equal(Guid.Parse("5b8c2e16-9f47-4d03-8e6a-b2a71c90d3f5"), stories[1].Id);
			Assert.Equal("Oil majors raise dividends", stories[1].Title);
			Assert.Equal("City Wire", stories[1].Source);
			Assert.Equal($"{server}/stories/5b8c2e16-9f47-4d03-8e6a-b2a71c90d3f5", stories[1].Url);
			Assert.Equal(new DateTimeOffset(2014, 2, 27, 11, 20, 0, TimeSpan.Zero), stories[1].Date);
			Assert.Equal("O'Neil Foods agrees merger with rival grocer", Assert.Single(await new BingBusinessNews().SearchNewsAsync("O'Neil")).Title);
		}

		[Fact]
		public void StoryConversionFailsOnAMalformedId()
		{
			var json = JObject.Parse("{\"ID\":\"not-a-guid\",\"Title\":\"Oil\",\"Date\":\"2014-03-05T09:30:00Z\"}");

			Assert.Throws<FormatException>(() => NewsStory.FromJsonObject(json));
		}
	}
}
