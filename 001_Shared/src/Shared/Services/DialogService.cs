using Android.App;
using Android.Content;

namespace Shared.Services
{
    //
    // Concrete implementation of the IDialogService, using
    // dialog presenting calls on the Android platform
    //
    class DialogService : IDialogService
    {
        INavigationService _navigationService;

        public DialogService(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// The context must be an Activity, because the dialog is built on it and any other object
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public void ShowDialog(object context, string title, string content)
        {
            // Use an Android AlertDialog for the dialog presentation
            AlertDialog.Builder builder = new AlertDialog.Builder((Activity)context);
            builder.SetTitle(title);
            builder.SetMessage(content);
            AlertDialog dlg = builder.Create();
            dlg.Show();
        }
    }
}
