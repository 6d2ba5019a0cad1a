// Stand-in for the Android platform: views, view groups and the inflater that builds them from the
// app's layout files, one view per element by its tag.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible,
		Invisible,
		Gone
	}

	public class View
	{
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }

		public event EventHandler Click;

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		public T FindViewById<T>(int id) where T : View => (T)Find(id);

		internal virtual View Find(int id) => Id == id ? this : null;
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public int ChildCount => children.Count;

		public View GetChildAt(int index) => children[index];

		public void AddView(View child) => children.Add(child);

		public void RemoveAllViews() => children.Clear();

		internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
	}

	public class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		readonly Resources resources;

		LayoutInflater(Context context)
		{
			resources = context.Resources;
		}

		public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);

		/// <summary>
		/// Builds the views of the layout file that the resource id names.
		/// </summary>
		public View Inflate(int resource, ViewGroup root) =>
			Inflate(XDocument.Load(resources.Files("layout", resources.GetResourceEntryName(resource) + ".*").Single()).Root);

		View Inflate(XElement element)
		{
			// An unqualified tag names a class of the platform's widget, web kit or view packages.
			var type = new[] { "Android.Widget.", "Android.Webkit.", "Android.Views." }
				.Select(package => typeof(View).Assembly.GetType(package + element.Name.LocalName)).First(t => t != null);
			var view = (View)Activator.CreateInstance(type);
			var id = (string)element.Attribute(android + "id");
			if (id != null)
			{
				view.Id = resources.GetIdentifier(id.Substring(id.IndexOf('/') + 1), "id", null);
			}
			var visibility = (string)element.Attribute(android + "visibility");
			if (visibility != null)
			{
				view.Visibility = Enum.Parse<ViewStates>(visibility, true);
			}
			foreach (var child in element.Elements())
			{
				((ViewGroup)view).AddView(Inflate(child));
			}
			return view;
		}
	}
}

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(string text)
		{
			Text = text;
		}

		public string Text { get; }
	}
}
