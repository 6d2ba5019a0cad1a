/*
 * Looks up business news stories for a topic by calling a Bing Search news endpoint and turning
 * its JSON reply into NewsStory objects. SearchNewsAsync first fetches the reply as a stream and
 * then reads and parses it, disposing the stream when done. The base address comes from the
 * BING_SEARCH_URL environment variable when it is set, and from the built-in address otherwise.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.IO;

namespace Shared.Services
{
    public class BingBusinessNews : INewsService
    {
        private static readonly string DATA_IDENTIFIER = "d";
        private static readonly string RESULTS_IDENTIFIER = "results";

        /// <summary>
        /// The {0} placeholder sits inside single quotes, which is why the query term has its
        /// quotes doubled before it is inserted.
        /// </summary>
        private static readonly string QUERY_FORMAT_URI_STRING = (Environment.GetEnvironmentVariable("BING_SEARCH_URL") ?? "https://api.datamarket.azure.com") + "/Bing/Search/v1/News?Query='{0}'&Market='en-GB'&Adult='Moderate'&NewsSortBy='Relevance'&NewsCategory='rt_Business'&$format=json&$top=10";

        private static readonly string API_KEY = "YOUR_API_KEY";
        private static readonly string API_USER = "theUser";

        public async Task<List<NewsStory>> SearchNewsAsync(string topic)
        {
            using (var stream = await SearchToJsonResultsStreamAsync(topic))
            {
                return await DeserializeNewsResultsFromStreamAsync(stream);
            }
        }

        private static async Task<Stream> SearchToJsonResultsStreamAsync(string queryTerm)
        {
            // A null topic searches for an empty string, and a topic such as O'Neil becomes
            // O''Neil before it is percent-escaped.
            string uriString = string.Format(QUERY_FORMAT_URI_STRING, Uri.EscapeDataString((queryTerm ?? string.Empty).Replace("'", "''")));

            var httpClientHandler = new HttpClientHandler()
            {
                Credentials = new NetworkCredential(API_USER, API_KEY)
            };

            var client = new HttpClient(httpClientHandler);
            return await client.GetStreamAsync(new Uri(uriString));
        }

        private static async Task<List<NewsStory>> DeserializeNewsResultsFromStreamAsync(Stream stream)
        {
            List<NewsStory> results = null;

            using (var reader = new StreamReader(stream))
            {
                string result = await reader.ReadToEndAsync();

                // An empty reply body leaves results null, and the caller receives that null as
                // is.
                if (!string.IsNullOrEmpty(result))
                {
                    // Result properties are wrapped in root object, with a child data object
                    var root = (JObject)JObject.Parse(result)[DATA_IDENTIFIER];

                    // Search result items are in query results array

                    var valuesArray = (JArray)root.GetValue(RESULTS_IDENTIFIER);
                    results = NewsStory.FromJsonArray(valuesArray).ToList();

                }
            }
            return results;
        }
    }
}
