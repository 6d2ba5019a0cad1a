// Stand-in for an Android device: launches the main activity of the app it is given on its UI thread,
// then takes commands from standard input, one a line, and prints the top activity's screen after each.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Stubs;

namespace AndroidDevice
{
	public static class Device
	{
		public static void Main(string[] args) => Run(Assembly.Load(args[0]), Console.In, Console.Out);

		/// <summary>
		/// Commands: type VIEWID TEXT, click VIEWID, item VIEWID N, back, quit.
		/// </summary>
		public static void Run(Assembly app, TextReader input, TextWriter output)
		{
			var ui = new UiThread();
			Activity.Stack.Clear();
			ui.Run(() => Activity.Start(app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
			Print(output);
			string line;
			while (Activity.Stack.Count > 0 && (line = input.ReadLine()) != null && line != "quit")
			{
				var words = line.Split(' ', 3);
				var top = Activity.Stack.Last();
				ui.Run(() =>
				{
					switch (words[0])
					{
						case "type":
							top.FindViewById<TextView>(Id(top, words[1])).Text = words.Length > 2 ? words[2] : "";
							break;
						case "click":
							top.FindViewById<View>(Id(top, words[1])).PerformClick();
							break;
						case "item":
							top.FindViewById<ListView>(Id(top, words[1])).PerformItemClick(int.Parse(words[2]));
							break;
						case "back":
							top.Finish();
							break;
						default:
							output.WriteLine("unknown command: " + line);
							break;
					}
				});
				if (Activity.Stack.Count > 0)
				{
					Print(output);
				}
			}
		}

		static int Id(Activity activity, string name) => activity.Resources.GetIdentifier(name, "id", null);

		static void Print(TextWriter output)
		{
			var top = Activity.Stack.Last();
			output.WriteLine("== " + top.Title);
			Print(top, top.ContentView, "", output);
			if (top.Dialog != null)
			{
				output.WriteLine($"dialog {top.Dialog.Title}: {top.Dialog.Message}");
			}
		}

		// Prints each view that has an id, with its visibility and its text or url, and a list's rows.
		static void Print(Activity top, View view, string indent, TextWriter output)
		{
			if (view.Id != 0)
			{
				var state = view is TextView text ? ": " + text.Text : view is WebView web ? ": " + web.Url : "";
				output.WriteLine($"{indent}{top.Resources.GetResourceEntryName(view.Id)} ({view.Visibility}){state}");
			}
			if (view is ViewGroup group)
			{
				for (var i = 0; i < group.ChildCount; i++)
				{
					if (view is ListView)
					{
						output.WriteLine($"{indent}  [{i}]");
					}
					Print(top, group.GetChildAt(i), view is ListView ? indent + "    " : indent, output);
				}
			}
		}
	}
}
