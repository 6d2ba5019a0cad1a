using System;
using System.Linq;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using System.Diagnostics.Contracts;

namespace Shared.Services
{
	/// <summary>
	/// A class to represent a story of news.
	/// </summary>
	public class NewsStory
	{
		public Guid Id { get; set; }

		/// <summary>
		/// The title of the story.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// A brief description of the story.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// The publisher of the story.
		/// </summary>
		public string Source { get; set; }

		/// <summary>
		/// The url to access the story on the source website.
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// The date of the story.
		/// </summary>
		public DateTimeOffset Date { get; set; }

		/// <summary>
		/// Returns an array of NewsStory, given a JArray with the required fields.
		/// </summary>
		/// <param name="jArray">The JArray to convert.</param>
		/// <returns></returns>
		public static NewsStory[] FromJsonArray(JArray jArray)
		{
			// Every element of the array must be a JSON object; the cast throws on any other
			// token, so one bad element fails the whole conversion.
			var stories = jArray.Select(j => FromJsonObject((JObject)j)).ToArray();
			return stories;
		}

		/// <summary>
		/// Returns an instance of NewsStory, given a JObject with the required fields.
		/// </summary>
		/// <param name="jObject">The JObject to convert.</param>
		/// <returns></returns>
		public static NewsStory FromJsonObject(JObject jObject)
		{
			// ID must hold a string Guid.Parse accepts, and Date must convert to DateTime; a
			// missing or malformed value throws. Missing text fields simply become null.
			NewsStory story = new NewsStory
				{
					Title = (string)jObject.GetValue("Title"),
					Description = (string)jObject.GetValue("Description"),
					Source = (string)jObject.GetValue("Source"),
					Url = (string)jObject.GetValue("Url"),
					Id = Guid.Parse((string)jObject.GetValue("ID")),
					Date = (DateTime)jObject.GetValue("Date")
				};
			return story;
		}
	}
}
