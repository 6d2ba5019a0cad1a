using Shared.ViewModels;
using System.ComponentModel;

namespace Shared.Services
{
	/// <summary>
	/// Locates view models.
	/// </summary>
	public class ViewModelLocator
	{
		/// <summary>
		/// Retrieves a view model with the specified ID.
		/// </summary>
		/// <param name="pageId">The ID of the view model.</param>
		public object this [string pageId]
		{
			get
			{
				// The key is the page ID plus a fixed suffix, so Pages.Story resolves the name
				// "StoryPageViewModel".
				return GlobalServices.Instance.ResolveNamed<INotifyPropertyChanged>(pageId + "PageViewModel");
			}
		}
	}
}
