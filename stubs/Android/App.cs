// Stand-in for the Android platform: activities, their stack and dialogs, contexts and the app's
// resources, read from the app's own Resource class and from the resource files beside its assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
	}

	public class Activity : Context
	{
		/// <summary>
		/// The started activities, the top one last.
		/// </summary>
		public static readonly List<Activity> Stack = new List<Activity>();

		public View ContentView { get; private set; }

		/// <summary>
		/// The dialog shown over this activity, if any.
		/// </summary>
		public AlertDialog Dialog { get; internal set; }

		/// <summary>
		/// The activity serves as its own application context.
		/// </summary>
		public Context ApplicationContext => this;

		/// <summary>
		/// The activity's label, a "@string/NAME" reference resolved from the app's strings.
		/// </summary>
		public string Title
		{
			get
			{
				var label = GetType().GetCustomAttribute<ActivityAttribute>().Label;
				return label.StartsWith("@string/") ? Resources.GetString(Resources.GetIdentifier(label.Substring(8), "string", null)) : label;
			}
		}

		/// <summary>
		/// Creates an activity of the given type, makes it the top of the stack and runs its OnCreate.
		/// </summary>
		public static Activity Start(Type type)
		{
			var activity = (Activity)Activator.CreateInstance(type);
			Stack.Add(activity);
			activity.OnCreate(null);
			return activity;
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public void StartActivity(Type type) => Start(type);

		public void Finish() => Stack.Remove(this);

		public void SetContentView(int layoutResID) => ContentView = LayoutInflater.FromContext(this).Inflate(layoutResID, null);

		public T FindViewById<T>(int id) where T : View => ContentView.FindViewById<T>(id);
	}

	public class AlertDialog
	{
		Activity activity;

		public string Title { get; private set; }
		public string Message { get; private set; }

		public void Show() => activity.Dialog = this;

		public class Builder
		{
			readonly AlertDialog dialog = new AlertDialog();

			public Builder(Context context)
			{
				dialog.activity = (Activity)context;
			}

			public Builder SetTitle(string title)
			{
				dialog.Title = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				dialog.Message = message;
				return this;
			}

			public AlertDialog Create() => dialog;
		}
	}
}

namespace Android.Content
{
	public class Context
	{
		/// <summary>
		/// The resources of the app that the context belongs to.
		/// </summary>
		public Resources Resources => new Resources(GetType().Assembly);
	}
}

namespace Android.Content.Res
{
	public class Resources
	{
		readonly Assembly app;

		public Resources(Assembly app)
		{
			this.app = app;
		}

		// The constants of the app's generated Resource class, of one kind ("id", "layout", ...) or of all.
		IEnumerable<FieldInfo> Constants(string kind) => app.GetTypes()
			.Where(t => t.DeclaringType?.Name == "Resource" && (kind == null || t.Name.Equals(kind, StringComparison.OrdinalIgnoreCase)))
			.SelectMany(t => t.GetFields()).Where(f => f.IsLiteral);

		public int GetIdentifier(string name, string defType, string defPackage) => (int)Constants(defType).Single(f => f.Name == name).GetRawConstantValue();

		public string GetResourceEntryName(int resid) => Constants(null).Single(f => (int)f.GetRawConstantValue() == resid).Name;

		/// <summary>
		/// The files of one resource folder, as the app's build puts them beside its assembly.
		/// </summary>
		internal string[] Files(string folder, string pattern) => Directory.GetFiles(Path.Combine(Path.GetDirectoryName(app.Location), "Resources", folder), pattern);

		public string GetString(int id) => Files("values", "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements("string"))
			.Single(e => (string)e.Attribute("name") == GetResourceEntryName(id)).Value;
	}
}

namespace Android.OS
{
	public class Bundle
	{
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues()
		{
		}
	}
}
