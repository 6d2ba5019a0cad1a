using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Services
{
	/// <summary>
	/// Provides a service to search for news.
	/// </summary>
    interface INewsService
    {
		/// <summary>
		/// Returns an asynchronous task providing a list of available stories for the given topic.
		/// </summary>
		/// <param name="topic">The news topic to retrieve information for.</param>
        Task<List<NewsStory>> SearchNewsAsync(string topic);
    }
}
