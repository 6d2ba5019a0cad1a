// Stand-in for the Android platform: the widgets and the web view that the app's layouts hold.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
	public class LinearLayout : ViewGroup
	{
	}

	public class TextView : View
	{
		string text = "";

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public string Text
		{
			get => text;
			set
			{
				text = value;
				TextChanged?.Invoke(this, new TextChangedEventArgs(value));
			}
		}
	}

	public class EditText : TextView
	{
	}

	public class ImageButton : View
	{
	}

	public class ProgressBar : View
	{
	}

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(int position)
		{
			Position = position;
		}

		public int Position { get; }
	}

	public class ListView : ViewGroup
	{
		IListAdapter adapter;

		public event EventHandler<ItemClickEventArgs> ItemClick;

		/// <summary>
		/// Lays out one row per item through the adapter; null clears the rows.
		/// </summary>
		public IListAdapter Adapter
		{
			get => adapter;
			set
			{
				adapter = value;
				RemoveAllViews();
				for (var i = 0; i < (value?.Count ?? 0); i++)
				{
					AddView(value.GetView(i, null, this));
				}
			}
		}

		public bool PerformItemClick(int position)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(position));
			return ItemClick != null;
		}
	}

	public interface IListAdapter
	{
		int Count { get; }

		View GetView(int position, View convertView, ViewGroup parent);
	}

	public class ArrayAdapter<T> : IListAdapter
	{
		readonly IList<T> objects;

		/// <summary>
		/// The resource id is ignored in this stub: every row is a new TextView holding the item's
		/// ToString. Android's ArrayAdapter instead inflates that layout resource for each row.
		/// </summary>
		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
		{
			this.objects = objects;
		}

		public int Count => objects.Count;

		public T GetItem(int position) => objects[position];

		public virtual View GetView(int position, View convertView, ViewGroup parent) => new TextView { Text = GetItem(position).ToString() };
	}
}

namespace Android.Webkit
{
	public class WebViewClient
	{
	}

	/// <summary>
	/// Keeps the url it loads; nothing is rendered.
	/// </summary>
	public class WebView : View
	{
		public string Url { get; private set; }

		public void SetWebViewClient(WebViewClient client)
		{
		}

		public void LoadUrl(string url) => Url = url;
	}
}
