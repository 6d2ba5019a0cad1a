using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Shared.Services
{
    //
    // Concrete implementation of the INewsService, invoking the Bing
    // news search API to retrieve news information
    //
    public class BingBusinessNews : INewsService
    {
        static readonly string DATA_IDENTIFIER = "d";
        static readonly string RESULTS_IDENTIFIER = "results";
        /// <summary>
        /// {0} takes the topic with its quotes doubled and then escaped as data. At most 10 results
        /// come back, as JSON.
        /// </summary>
        static readonly string QUERY_FORMAT_URI_STRING = (Environment.GetEnvironmentVariable("BING_SEARCH_URL") ?? "https://api.datamarket.azure.com") + "/Bing/Search/v1/News?Query='{0}'&Market='en-GB'&Adult='Moderate'&NewsSortBy='Relevance'&NewsCategory='rt_Business'&$format=json&$top=10";

        static readonly string API_KEY = "YOUR_API_KEY";
        static readonly string API_USER = "theUser";

        public async Task<List<NewsStory>> SearchNewsAsync(string topic)
        {
            // Perform the Bing API search
            using (var stream = await SearchToJsonResultsStreamAsync(topic))
            {
                // Convert the results to entities
                return await DeserializeNewsResultsFromStreamAsync(stream);
            }
        }

        /// <summary>
        /// GetStreamAsync throws HttpRequestException when the response status is not successful,
        /// so no stream is returned in that case.
        /// </summary>
        private async static Task<Stream> SearchToJsonResultsStreamAsync(string queryTerm)
        {
            // Format the search
            var uriString = string.Format(QUERY_FORMAT_URI_STRING, Uri.EscapeDataString(queryTerm.Replace("'", "''")));

            // Set up the Bing API credentials within the HttpClient request
            var handler = new HttpClientHandler();
            // API_USER and API_KEY are supplied to the server as network credentials on each
            // request.
            handler.Credentials = new NetworkCredential(API_USER, API_KEY);

            // Initiate the search as a stream operation
            var uri = new Uri(uriString);
            var httpClient = new HttpClient(handler);
            return await httpClient.GetStreamAsync(uri);
        }

        /// <summary>
        /// This returns null rather than an empty list when the response body is empty.
        /// </summary>
        private async static Task<List<NewsStory>> DeserializeNewsResultsFromStreamAsync(Stream stream)
        {
            List<NewsStory> results = null;

            // Use a stream reader to read out the results text into a string
            using (var reader = new StreamReader(stream))
            {
                // The whole body is read into a string before parsing, because JObject.Parse works
                // on text.
                var contentString = await reader.ReadToEndAsync();
                if (!string.IsNullOrEmpty(contentString))
                {
                    // Chop up the results text into entities using JSON.NET library
                    var content = JObject.Parse(contentString);
                    // The response nests the story array as d.results, and each element is
                    // converted by NewsStory.FromJsonArray.
                    content = (JObject)content[DATA_IDENTIFIER];
                    var newsResults = (JArray)content.GetValue(RESULTS_IDENTIFIER);
                    results = NewsStory.FromJsonArray(newsResults).ToList();
                }
            }

            return results;
        }
    }
}
