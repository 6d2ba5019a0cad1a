/*
 * Drives the phone news app end to end through a local news server and a scripted device, checking
 * search, story viewing, page hashing and back navigation from the text of the final screen. It
 * also tests the navigation service, the search view model and the news service directly. A static
 * constructor starts the server once and publishes its address before any test runs, so every test
 * shares one server and one base address. Each LastScreen call runs the app over its own command
 * script and keeps only the last screen printed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Shared;
using Shared.Services;
using Shared.ViewModels;
using Stubs;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace PhoneNewsApp.Tests
{
    public class PhoneNewsAppTests
    {
        // The news stand-in on a free loopback port, where the app's searches go.
        static readonly string server;

        /// <summary>
        /// Runs once before the first test. Port 0 asks for any free port, and the returned address
        /// is both set in the environment and reused by the tests to build expected story URLs.
        /// </summary>
        static PhoneNewsAppTests()
        {
            server = NewsServer.Server.Start(0);
            Environment.SetEnvironmentVariable("BING_SEARCH_URL", server);
        }

        // Starts the app on the phone stand-in, gives it the commands and returns the last screen.
        static string LastScreen(string commands)
        {
            var output = new StringWriter();
            PhoneDevice.Device.Run(typeof(App).Assembly, new StringReader(commands), output);
            var text = output.ToString();
            // Each screen opens with "== " and a page name, so cutting at the last marker keeps
            // only the final screen. If no marker is printed, LastIndexOf gives -1 and Substring
            // throws.
            return text.Substring(text.LastIndexOf("== "));
        }

        [Fact]
        public void StartSearchesGoogleThenTheSearchCommandSearchesTheText()
        {
            // An empty script shows only the opening search, which the assertions expect to be for
            // google.
            var screen = LastScreen("");

            Assert.StartsWith("== SearchPage", screen);
            Assert.Contains("NewsTopic: google", screen);
            Assert.Contains("Title: Google buys thermostat maker in $3.2bn deal", screen);
            Assert.Contains("Source: Market Daily", screen);

            screen = LastScreen("set SearchText oil\ninvoke SearchCommand\ninvoke SearchCommand");

            Assert.Contains("NewsTopic: oil", screen);
            Assert.Contains("Title: Brent crude falls as oil supply rises", screen);
            Assert.DoesNotContain("Google", screen);
            Assert.Contains("AcceptingSearchInput: False", screen);

            // Setting SearchText with no value and searching again leaves the topic at google, so
            // an empty search does not replace the current topic.
            screen = LastScreen("invoke SearchCommand\nset SearchText\ninvoke SearchCommand");

            Assert.Contains("NewsTopic: google", screen);
            Assert.Contains("AcceptingSearchInput: False", screen);
        }

        [Fact]
        public void ViewStoryCommandShowsTheStoryPage()
        {
            // Stories 2 picks the story at index 2 of the list, and its expected address is built
            // on the shared server.
            var screen = LastScreen("invoke Stories 2 ViewStoryCommand");

            Assert.StartsWith("== StoryPage", screen);
            Assert.Contains($"StoryUrl: {server}/stories/c05e6f73-2b94-4a18-b7d3-95f0e1c2d4a8", screen);
        }

        [Fact]
        public async Task HashStoryCommandShowsTheSha1OfTheStoryPage()
        {
            // The expected hash comes from fetching the same page directly, so the check does not
            // depend on what the page contains.
            var page = await new HttpClient().GetByteArrayAsync($"{server}/stories/a7b91d02-58e3-4f6c-8d21-7c4e9b0a1f36");

            var screen = LastScreen("invoke Stories 1 ViewStoryCommand\ninvoke HashStoryCommand");

            // BitConverter.ToString writes bytes as upper-case hex pairs joined by dashes; for
            // example, bytes 0A, 1B, 2C give "0A-1B-2C".
            Assert.Contains($"dialog Web Page Hash: {BitConverter.ToString(SHA1.HashData(page))}\n", screen);

            // Pointing StoryUrl at a missing page makes the dialog show the HTTP error message in
            // place of a hash.
            screen = LastScreen($"invoke Stories 1 ViewStoryCommand\nset StoryUrl {server}/stories/none\ninvoke HashStoryCommand");

            Assert.Contains("dialog Web Page Hash: Response status code does not indicate success: 404", screen);
        }

        [Fact]
        public void BackRestoresTheLastTopicThenLeavesTheApp()
        {
            var screen = LastScreen("set SearchText oil\ninvoke SearchCommand\ninvoke SearchCommand\ninvoke Stories 0 ViewStoryCommand\nback");

            Assert.StartsWith("== SearchPage", screen);
            Assert.Contains("NewsTopic: oil", screen);
            Assert.Contains("Title: Oil majors raise dividends", screen);

            // Pressing back on the opening page leaves the app, and the final output line ends
            // with a newline.
            screen = LastScreen("back");

            Assert.EndsWith("The app has left.\n", screen);
        }

        [Fact]
        public void GoBackPopsBothStacksOnlyWhenTheFrameCanGoBack()
        {
            var navigation = GlobalServices.Instance.ResolveService<INavigationService>();
            var frame = new Frame();
            navigation.RootContext = frame;
            navigation.Navigate("Story", "first");
            // The saved state is stored against the first page, so GoBack must bring it back
            // together with that page.
            navigation.CurrentPageSavedState["key"] = "first state";
            navigation.Navigate("Story", "second");

            // The second pass calls GoBack when the frame can no longer go back, and it must
            // change neither the parameter nor the saved state.
            for (var i = 0; i < 2; i++)
            {
                navigation.GoBack();

                Assert.Equal("first", navigation.CurrentPageNavigationParameter);
                Assert.Equal("first state", navigation.CurrentPageSavedState["key"]);
                Assert.False(frame.CanGoBack);
            }
        }

        // A news service that gives the reply the test chooses.
        class NewsReply : INewsService
        {
            /// <summary>
            /// Every search returns this same task, so each call gets the one reply, whether it
            /// completed or failed.
            /// </summary>
            readonly Task<List<NewsStory>> reply;

            public NewsReply(Task<List<NewsStory>> reply) => this.reply = reply;

            public Task<List<NewsStory>> SearchNewsAsync(string topic) => reply;
        }

        [Fact]
        public void SearchEndsWhenTheReplyIsEmptyOrFails()
        {
            var navigation = GlobalServices.Instance.ResolveService<INavigationService>();
            navigation.RootContext = new Frame();
            navigation.Navigate("Story", "oil");

            // One reply is a null list and the other a failed request. Both must leave the view
            // model no longer busy.
            foreach (var reply in new[] { Task.FromResult<List<NewsStory>>(null), Task.FromException<List<NewsStory>>(new HttpRequestException()) })
            {
                SearchPageViewModel viewModel = null;
                // The view model is built on the UI thread, and the assertion expects its first
                // search to have ended by the time Run returns.
                new UiThread().Run(() => viewModel = new SearchPageViewModel(new NewsReply(reply), navigation, null));

                Assert.False(viewModel.IsBusy);
            }
        }

        [Fact]
        public async Task NewsServiceDoublesAQuoteInTheTopic()
        {
            // A topic containing an apostrophe must still come back as exactly one matching story
            // from the server.
            var stories = await new BingBusinessNews().SearchNewsAsync("O'Neil");

            Assert.Equal("O'Neil Foods agrees merger with rival grocer", Assert.Single(stories).Title);
        }
    }
}
