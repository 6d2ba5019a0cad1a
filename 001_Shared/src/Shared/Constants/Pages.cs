namespace Shared.Constants
{
	/// <summary>
	/// The identifiers of available views.
	/// </summary>
	static class Pages
	{
		/// <summary>
		/// The identifier of the search results view.
		/// </summary>
		public static readonly string Search = "Search";

		/// <summary>
		/// The identifier of the story detail view.
		/// </summary>
		public static readonly string Story = "Story";
	}
}
