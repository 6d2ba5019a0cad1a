using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Shared.ViewModels;

namespace AndroidNewsApp.Utility
{
	/// <summary>
	/// An adapter used for initialising a ListView with an array of ViewModels.
	/// </summary>
	/// <typeparam name="T">The type of ViewModels to project into the view as items.</typeparam>
	class TemplatedArrayAdapter<T> : ArrayAdapter<T>
	{
		// The ID of the view to project into for each item.
		private int resourceId;

		// The inflater used to build the item view.
		private LayoutInflater inflater;

		// The function executed upon view creation, allowing for post-inflation processing.
		private Action<T, View> viewPopulator;

		/// <summary>
		/// Initialize a new instance of a templated ListView view adapter.
		/// </summary>
		/// <param name="context">The ListView current context.</param>
		/// <param name="resourceId">The ID of the view to project into for each item.</param>
		/// <param name="list">The list of ViewModels to project into the ListView.</param>
		/// <param name="viewPopulator">Specifies a function to execute when each item view is created, allowing
		/// for manual binding.</param>
		public TemplatedArrayAdapter(Context context, int resourceId, IList<T> list, Action<T, View> viewPopulator) : base(context, resourceId, list)
		{
			this.resourceId = resourceId;
			this.viewPopulator = viewPopulator;

			// The inflater is created once from the given context and reused for every row.
			inflater = LayoutInflater.FromContext(context);
		}

		/// <summary>
		/// Builds each row by inflating the template and letting the callback fill it.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Grab the item for this position.
			var item = GetItem(position);

			// Inflate the view.
			var v = inflater.Inflate(resourceId, null);

			// And invoke the templating callback.
			viewPopulator(item, v);

			return v;
		}
	}
}
