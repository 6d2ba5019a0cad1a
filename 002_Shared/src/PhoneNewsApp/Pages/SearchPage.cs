using Shared.Services;
using Windows.UI.Xaml.Controls;

namespace PhoneNewsApp.Pages
{
    /// <summary>
    /// The search page, bound to its view model as its XAML binds it.
    /// </summary>
    public class SearchPage : Page
    {
        public SearchPage()
        {
            DataContext = new ViewModelLocator()[Shared.Constants.Pages.Search];
        }
    }
}
