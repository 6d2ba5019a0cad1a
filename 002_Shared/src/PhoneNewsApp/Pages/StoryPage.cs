using Shared.Services;
using Windows.UI.Xaml.Controls;

namespace PhoneNewsApp.Pages
{
    /// <summary>
    /// The story page, bound to its view model as its XAML binds it.
    /// </summary>
    public class StoryPage : Page
    {
        public StoryPage()
        {
            DataContext = new ViewModelLocator()[Shared.Constants.Pages.Story];
        }
    }
}
