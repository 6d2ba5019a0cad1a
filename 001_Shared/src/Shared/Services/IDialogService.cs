namespace Shared.Services
{
	/// <summary>
	/// A service on which to show asynchronous dialogs.
	/// </summary>
    interface IDialogService
    {
		/// <summary>
		/// Show a message dialog and finish on user acknowledgement.
		/// </summary>
		/// <param name="context">The page-specific context of the dialog.</param>
		/// <param name="title">The dialog title.</param>
		/// <param name="content">The dialog message.</param>
        void ShowDialog(object context, string title, string content);
    }
}
