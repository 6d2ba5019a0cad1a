using System.Collections.Generic;

namespace Shared.Services
{
	/// <summary>
	/// Provides an interface to control the application's navigation.
	/// </summary>
	public interface INavigationService
	{
		/// <summary>
		/// The page-specific context used to dictate platform navigation.
		/// </summary>
		object RootContext { get; set; }

		/// <summary>
		/// Navigate to the page with the specified identifier, providing an arbitrary parameter.
		/// </summary>
		/// <param name="pageId">The identifier of the page to show.</param>
		/// <param name="navigationParameter">The parameter to provide the page after navigation</param>
		void Navigate(string pageId, string navigationParameter);

		/// <summary>
		/// Navigate to the previously displayed page.
		/// </summary>
		void GoBack();

		/// <summary>
		/// A dictionary storing information about the current page.
		/// </summary>
		Dictionary<string, object> CurrentPageSavedState { get; }

		/// <summary>
		/// The parameter provided to the page during the last navigation action.
		/// </summary>
		string CurrentPageNavigationParameter { get; }
	}
}
