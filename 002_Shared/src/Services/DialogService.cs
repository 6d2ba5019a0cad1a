/*
 * Shows a title and message in a system message dialog, starting it without waiting for the user
 * to close it.
 */
using Windows.UI.Popups;


namespace Shared.Services
{
    internal class DialogService : IDialogService
    {
        private INavigationService _navigationService;

        public DialogService(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public void ShowDialog(object context, string title, string content)
        {
            var messageDialog = new MessageDialog(content, title);
            messageDialog.ShowAsync();
        }
    }
}
