using System.Threading.Tasks;

namespace Shared.Services
{
	/// <summary>
	/// A service to call C++ SHA functionality.
	/// </summary>
	public interface IWebPageHashingService
	{
		/// <summary>
		/// Returns a SHA hash code for a given web page URL.
		/// </summary>
		/// <param name="webPageUrl">The web page to hash.</param>
		Task<string> GetHashCodeForWebPageUrlAsync(string webPageUrl);
	}
}
