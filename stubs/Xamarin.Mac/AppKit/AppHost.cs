// Stand-in machinery for the part a person plays on macOS (no AppKit counterpart): the run loop that
// NSApplication.Main enters. Each turn runs the main thread's queued work and due timers, then lays out
// the visible windows as AppKit's display cycle does. A reader thread takes one driver command a line
// from standard input and has it run on the main thread:
//   tree            the views of the key window and its child windows, numbered (see Tree)
//   click TEXT      mouse down and up on the first visible view whose text or drawn string is TEXT
//   click #N        the same on view N of the last tree
//   hover TEXT|#N   the mouse enters and moves over that view (as on the way to a click)
//   type #N TEXT    makes field N first responder and sets its text as typing does (raising Changed);
//                   on a slider, a drag that ends at the value TEXT (value set, action sent)
//   key NAME        a key press, down and up, to the first responder (Return, Escape, Tab, Space, Up, Down, Left, Right, Delete, ...)
//   menu TITLE      picks the main menu's item of that title (e.g. "ElneTia Help"), sending its action
//   wait SECONDS    lets the loop run that long
//   quit            WillTerminate, then the process ends with exit code 0
// Every command ends with one line, "ok" or "error: ...", so a driver can tell when it is done. The end of
// input does not end the application. An exception thrown by the application's own code ends the process,
// as an uncaught exception does on macOS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	internal static class AppHost
	{
		/// <summary>One line of a tree: a window (View null) or a view with what it shows.</summary>
		class Node
		{
			public NSWindow Window;
			public NSView View;
			public int Depth;
			public bool Hidden;
			public readonly List<KeyValuePair<string, string>> Texts = new List<KeyValuePair<string, string>>();
			public List<string> Drawn = new List<string>();
		}

		static readonly List<NSView> numbered = new List<NSView>();

		public static void Run(NSApplication app)
		{
			new Thread(ReadCommands) { IsBackground = true, Name = "Host commands" }.Start();
			while (true)
			{
				var next = MainLoop.RunPending();
				LayoutWindows(app);
				MainLoop.Wait(next ?? Timeout.InfiniteTimeSpan);
			}
		}

		static void LayoutWindows(NSApplication app)
		{
			foreach (var window in app.Windows)
				if (window.IsVisible)
					window.ContentView?.LayoutSubtreeIfNeeded();
		}

		/// <summary>The reader thread: one command at a time, each run on the main thread and answered before the next is read.</summary>
		static void ReadCommands()
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				line = line.TrimEnd('\r');
				if (line.Trim().Length == 0)
					continue;
				var space = line.IndexOf(' ');
				var command = space < 0 ? line : line.Substring(0, space);
				var argument = space < 0 ? string.Empty : line.Substring(space + 1);
				if (command == "wait")
				{
					if (!double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) || seconds < 0)
					{
						Console.WriteLine("error: wait needs a number of seconds");
						continue;
					}
					Thread.Sleep(TimeSpan.FromSeconds(seconds));
				}
				string reply = null;
				// Runs on the main thread; an NSOpenPanel opened there reads the next input line itself,
				// since this thread reads nothing until the command is done.
				MainLoop.Send(() => reply = Execute(command, argument));
				Console.WriteLine(reply);
			}
		}

		static string Execute(string command, string argument)
		{
			var app = NSApplication.SharedApplication;
			string error;
			switch (command)
			{
				case "tree":
					error = Tree();
					break;
				case "click":
				case "hover":
					error = Click(argument, command == "hover");
					break;
				case "type":
					error = Type(argument);
					break;
				case "key":
					error = Key(argument);
					break;
				case "menu":
					error = Menu(argument);
					break;
				case "wait":
					error = null;
					break;
				case "quit":
					app.Delegate?.WillTerminate(new NSNotification("NSApplicationWillTerminateNotification", app));
					Console.WriteLine("ok");
					Environment.Exit(0);
					return null;
				default:
					return "error: unknown command";
			}
			if (error != null)
				return "error: " + error;
			// What the command set off on the main thread (bindings, dispatched blocks) runs before "ok".
			for (var i = 0; i < 100 && MainLoop.RunPending() == TimeSpan.Zero; i++)
			{
			}
			LayoutWindows(app);
			return "ok";
		}

		#region tree

		/// <summary>
		/// Prints the windows, each as "window CLASS" (with title="..." when it has one), and under each its
		/// views, two spaces of indent a level: "#N CLASS" then title="...", value="...", placeholder="...",
		/// one drawn="..." for each string its DrawRect draws, and the flags [disabled], [on], [hidden].
		/// A hidden view is listed without its subviews. Quotes, backslashes and line breaks are escaped.
		/// </summary>
		static string Tree()
		{
			var nodes = Collect(out var error);
			if (error != null)
				return error;
			numbered.Clear();
			var text = new StringBuilder();
			foreach (var node in nodes)
			{
				if (node.View == null)
				{
					text.Append("window ").Append(node.Window.GetType().Name);
					if (!string.IsNullOrEmpty(node.Window.Title))
						text.Append(" title=").Append(Quote(node.Window.Title));
					text.AppendLine();
					continue;
				}
				numbered.Add(node.View);
				text.Append(' ', node.Depth * 2).Append('#').Append(numbered.Count).Append(' ').Append(node.View.GetType().Name);
				foreach (var pair in node.Texts)
					text.Append(' ').Append(pair.Key).Append('=').Append(Quote(pair.Value));
				foreach (var drawn in node.Drawn)
					text.Append(" drawn=").Append(Quote(drawn));
				if (node.View is NSControl control && !control.Enabled)
					text.Append(" [disabled]");
				if (node.View is NSButton button && button.State == NSCellStateValue.On)
					text.Append(" [on]");
				if (node.Hidden)
					text.Append(" [hidden]");
				text.AppendLine();
			}
			Console.Write(text.ToString());
			return null;
		}

		static string Quote(string text) =>
			"\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";

		/// <summary>The key window (else the main window, else the frontmost visible one).</summary>
		static NSWindow FrontWindow()
		{
			var app = NSApplication.SharedApplication;
			return app.KeyWindow ?? app.MainWindow ?? app.Windows.FirstOrDefault(w => w.IsVisible);
		}

		static List<Node> Collect(out string error)
		{
			var nodes = new List<Node>();
			var front = FrontWindow();
			error = front == null ? "no window is open" : null;
			if (front != null)
			{
				LayoutWindows(NSApplication.SharedApplication);
				AddWindow(front, nodes);
			}
			return nodes;
		}

		static void AddWindow(NSWindow window, List<Node> nodes)
		{
			nodes.Add(new Node { Window = window });
			if (window.ContentView != null)
				AddView(window.ContentView, 1, nodes);
			foreach (var child in window.ChildWindows)
				if (child.IsVisible)
					AddWindow(child, nodes);
		}

		static void AddView(NSView view, int depth, List<Node> nodes)
		{
			var node = new Node { Window = view.Window, View = view, Depth = depth, Hidden = view.Hidden };
			if (view is NSButton button)
				AddText(node, "title", button.Title);
			else if (view is NSControl control)
				AddText(node, "value", control.StringValue);
			if (view is NSTextField field)
				AddText(node, "placeholder", field.PlaceholderString);
			nodes.Add(node);
			if (node.Hidden)
				return;
			// What DrawRect draws is recorded instead of painted (see DrawingRecorder).
			DrawingRecorder.Begin();
			view.DrawRect(view.Bounds);
			node.Drawn = DrawingRecorder.End();
			foreach (var subview in view.Subviews)
				AddView(subview, depth + 1, nodes);
		}

		static void AddText(Node node, string name, string text)
		{
			if (!string.IsNullOrEmpty(text))
				node.Texts.Add(new KeyValuePair<string, string>(name, text));
		}

		/// <summary>True when the view is in a visible window and neither it nor a view above it is hidden.</summary>
		static bool Shows(NSView view)
		{
			if (view.Window == null || !view.Window.IsVisible)
				return false;
			for (var v = view; v != null; v = v.Superview)
				if (v.Hidden)
					return false;
			return true;
		}

		#endregion

		#region click, type, key

		/// <summary>"#N" -> view N of the last tree, if it still shows.</summary>
		static NSView Numbered(string argument, out string error)
		{
			if (!argument.StartsWith("#") || !int.TryParse(argument.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out var n)
				|| n < 1 || n > numbered.Count)
			{
				error = $"no view {argument} in the last tree";
				return null;
			}
			var view = numbered[n - 1];
			error = Shows(view) ? null : $"view {argument} is not visible";
			return error == null ? view : null;
		}

		static string Click(string argument, bool hover = false)
		{
			string error;
			NSView view;
			if (argument.StartsWith("#"))
				view = Numbered(argument, out error);
			else
			{
				view = Collect(out error).FirstOrDefault(n => n.View != null && Shows(n.View)
					&& (n.Texts.Any(t => t.Value == argument) || n.Drawn.Contains(argument)))?.View;
				if (error == null && view == null)
					error = $"no visible view shows {Quote(argument)}";
			}
			if (view == null)
				return error;
			var bounds = view.Bounds;
			var location = view.ConvertPointToView(new CGPoint(bounds.GetMidX(), bounds.GetMidY()), null);
			if (hover)
			{
				var moved = new NSEvent { Type = NSEventType.MouseMoved, LocationInWindow = location, TargetView = view };
				view.MouseEntered(moved);
				view.MouseMoved(moved);
				return null;
			}
			// The view is named as the target: with no layout solving, frames cannot be trusted for hit testing.
			// The mouse down may take the view out of its window; the mouse up goes to the same window.
			var window = view.Window;
			window.SendEvent(new NSEvent { Type = NSEventType.LeftMouseDown, LocationInWindow = location, TargetView = view });
			window.SendEvent(new NSEvent { Type = NSEventType.LeftMouseUp, LocationInWindow = location, TargetView = view });
			return null;
		}

		static string Type(string argument)
		{
			var space = argument.IndexOf(' ');
			var view = Numbered(space < 0 ? argument : argument.Substring(0, space), out var error);
			if (view == null)
				return error;
			// A slider (a control with a numeric Value, as the program's own are): a drag that ends at that value,
			// which with no solved layout to drag along is the value set as the drag leaves it, then the action sent.
			if (view is NSControl slider && !(view is NSTextField) && slider.Enabled && view.GetType().GetProperty("Value") is { CanWrite: true } value
				&& double.TryParse(argument.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
			{
				value.SetValue(slider, Convert.ChangeType(number, value.PropertyType, CultureInfo.InvariantCulture));
				slider.SendAction();
				return null;
			}
			if (!(view is NSTextField field) || !field.Editable || !field.Enabled)
				return $"view {argument.Substring(0, space < 0 ? argument.Length : space)} is not an editable text field";
			field.Window.MakeFirstResponder(field);
			field.TypeText(space < 0 ? string.Empty : argument.Substring(space + 1));
			return null;
		}

		static readonly Dictionary<string, NSKey> keyNames = new Dictionary<string, NSKey>(StringComparer.OrdinalIgnoreCase)
		{
			["Up"] = NSKey.UpArrow,
			["Down"] = NSKey.DownArrow,
			["Left"] = NSKey.LeftArrow,
			["Right"] = NSKey.RightArrow,
			["Enter"] = NSKey.KeypadEnter,
		};

		static string Key(string name)
		{
			if (!keyNames.TryGetValue(name, out var key))
			{
				var known = Enum.GetNames(typeof(NSKey)).FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
				if (known == null)
					return $"unknown key {Quote(name)}";
				key = Enum.Parse<NSKey>(known);
			}
			var window = FrontWindow();
			if (window == null)
				return "no window is open";
			window.SendEvent(new NSEvent { Type = NSEventType.KeyDown, KeyCode = (ushort)key });
			window.SendEvent(new NSEvent { Type = NSEventType.KeyUp, KeyCode = (ushort)key });
			return null;
		}

		/// <summary>Picks the first item of that title in the main menu or its submenus, as a click on it does.</summary>
		static string Menu(string title)
		{
			var item = MenuItems(NSApplication.SharedApplication.MainMenu).FirstOrDefault(i => i.Submenu == null && i.Title == title);
			if (item == null)
				return $"no menu item {Quote(title)}";
			item.Menu.PerformActionForItem(item.Menu.IndexOf(item));
			return null;
		}

		static IEnumerable<NSMenuItem> MenuItems(NSMenu menu) =>
			menu.Items.SelectMany(i => i.Submenu == null ? new[] { i } : MenuItems(i.Submenu));

		#endregion
	}
}
