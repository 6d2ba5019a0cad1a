// Stand-in for a Windows Phone: starts the app it is given on its UI thread, then takes commands from
// standard input, one a line, does the binding engine's part on the current page's DataContext and
// prints the page after each.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Stubs;
using Windows.Phone.UI.Input;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace PhoneDevice
{
    public static class Device
    {
        public static void Main(string[] args) => Run(Assembly.Load(args[0]), Console.In, Console.Out);

        /// <summary>
        /// Commands: set PROPERTY TEXT, invoke COMMAND, invoke LISTPROPERTY N COMMAND, back, quit.
        /// </summary>
        public static void Run(Assembly app, TextReader input, TextWriter output)
        {
            var ui = new UiThread();
            ui.Run(() => Application.Start(() => Activator.CreateInstance(app.GetTypes().Single(t => t.IsSubclassOf(typeof(Application))))));
            Print(output);
            string line;
            while ((line = input.ReadLine()) != null && line != "quit")
            {
                var words = line.Split(' ');
                var page = CurrentPage();
                var handled = true;
                ui.Run(() =>
                {
                    switch (words[0])
                    {
                        case "set":
                            page.DataContext.GetType().GetProperty(words[1]).SetValue(page.DataContext, line.Split(' ', 3).ElementAtOrDefault(2) ?? "");
                            break;
                        case "invoke":
                            var target = words.Length > 2 ? ((IList)Value(page.DataContext, words[1]))[int.Parse(words[2])] : page.DataContext;
                            ((ICommand)Value(target, words.Last())).Execute(page);
                            break;
                        case "back":
                            handled = HardwareButtons.PressBack();
                            break;
                        default:
                            output.WriteLine("unknown command: " + line);
                            break;
                    }
                });
                // Here an unhandled back press ends the session. On a Windows Phone the system
                // leaves the app in that case.
                if (!handled)
                {
                    output.WriteLine("The app has left.");
                    return;
                }
                Print(output);
            }
        }

        static Page CurrentPage() => (Page)((Frame)Window.Current.Content).Content;

        static object Value(object model, string property) => model.GetType().GetProperty(property).GetValue(model);

        static void Print(TextWriter output)
        {
            if (!Window.Current.Visible)
            {
                return;
            }
            var page = CurrentPage();
            output.WriteLine("== " + page.GetType().Name);
            Print(page.DataContext, "", output);
            if (MessageDialog.Shown != null)
            {
                output.WriteLine($"dialog {MessageDialog.Shown.Title}: {MessageDialog.Shown.Content}");
                // The dialog is dropped as soon as it is printed, as if the user closed it at
                // once. A real MessageDialog stays on the screen until it is dismissed.
                MessageDialog.Shown = null;
            }
        }

        // Prints each public property but commands: a list item by item, an object by its own properties.
        static void Print(object model, string indent, TextWriter output)
        {
            foreach (var property in model.GetType().GetProperties())
            {
                var value = property.GetValue(model);
                if (value is ICommand)
                {
                    continue;
                }
                if (value == null || value is string || value.GetType().IsValueType)
                {
                    output.WriteLine($"{indent}{property.Name}: {value}");
                    continue;
                }
                output.WriteLine($"{indent}{property.Name}:");
                if (value is IList list)
                {
                    for (var i = 0; i < list.Count; i++)
                    {
                        output.WriteLine($"{indent}  [{i}]");
                        Print(list[i], indent + "    ", output);
                    }
                }
                else
                {
                    Print(value, indent + "  ", output);
                }
            }
        }
    }
}
