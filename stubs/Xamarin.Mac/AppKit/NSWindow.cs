// Stand-in for AppKit.NSWindow: keeps its frame (screen coordinates), content view, level, style,
// visibility, child windows and first responder, raises its delegate events (DidResize, DidMove,
// WillClose, ...), saves its frame in the user defaults under its autosave name and hands events
// to the views under them (SendEvent).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	/// <summary>The windowWillResize:toSize: delegate method: returns the size the window takes.</summary>
	public delegate CGSize NSWindowResize(NSWindow sender, CGSize toFrameSize);

	[Register("NSWindow", true)]
	public partial class NSWindow : NSResponder
	{
		readonly List<NSWindow> childWindows = new List<NSWindow>();
		NSView contentView;
		CGRect frame;
		NSResponder firstResponder;
		NSTextView fieldEditor;
		NSView mouseDownView;

		public NSWindow()
		{
			Initialize();
		}

		public NSWindow(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		protected internal NSWindow(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		void Initialize()
		{
			StyleMask = NSWindowStyle.Titled | NSWindowStyle.Closable | NSWindowStyle.Miniaturizable | NSWindowStyle.Resizable;
			ContentView = new NSView();
		}

		public event EventHandler DidResize;
		public event EventHandler DidMove;
		public event EventHandler WillClose;
		public event EventHandler DidChangeScreen;
		public event EventHandler DidChangeBackingProperties;

		public NSWindowResize WillResize { get; set; }

		public virtual string Title { get; set; } = string.Empty;

		public virtual NSColor BackgroundColor { get; set; }

		public virtual bool MovableByWindowBackground { get; set; }

		public virtual bool IsOpaque { get; set; } = true;

		public virtual bool HasShadow { get; set; } = true;

		public virtual bool IgnoresMouseEvents { get; set; }

		public virtual NSWindowStyle StyleMask { get; set; }

		public virtual NSWindowLevel Level { get; set; }

		public virtual CGSize MinSize { get; set; }

		public virtual CGSize MaxSize { get; set; } = new CGSize(float.MaxValue, float.MaxValue);

		public virtual nfloat BackingScaleFactor => 1;

		public virtual NSScreen Screen => NSScreen.MainScreen;

		public virtual NSView ContentView
		{
			get => contentView;
			set
			{
				if (contentView == value)
					return;
				contentView?.SetWindow(null);
				contentView = value;
				if (value == null)
					return;
				value.RemoveFromSuperview();
				value.Frame = new CGRect(0, 0, frame.Width, frame.Height);
				value.SetWindow(this);
			}
		}

		#region Frame

		public virtual CGRect Frame => frame;

		public virtual void SetFrame(CGRect frameRect, bool display)
		{
			var sizeChanged = frame.Size != frameRect.Size;
			var moved = frame.Location != frameRect.Location;
			frame = frameRect;
			if (contentView != null)
				contentView.Frame = new CGRect(0, 0, frameRect.Width, frameRect.Height);
			if (FrameAutosaveName != null)
				NSUserDefaults.StandardUserDefaults.SetString(string.Join(" ", new[] { frame.X, frame.Y, frame.Width, frame.Height }.Select(v => ((double)v).ToString(CultureInfo.InvariantCulture))), FrameKey);
			if (sizeChanged)
				DidResize?.Invoke(this, EventArgs.Empty);
			if (moved)
				DidMove?.Invoke(this, EventArgs.Empty);
		}

		public virtual void SetFrame(CGRect frameRect, bool display, bool animate)
		{
			SetFrame(frameRect, display);
		}

		public virtual string FrameAutosaveName { get; private set; }

		string FrameKey => "NSWindow Frame " + FrameAutosaveName;

		/// <summary>
		/// From now on the frame is saved under the name ("x y width height"); a frame saved under it
		/// before is taken at once (through SetFrame, so the window's own limits apply).
		/// </summary>
		public virtual bool SetFrameAutosaveName(string name)
		{
			FrameAutosaveName = name;
			var saved = NSUserDefaults.StandardUserDefaults.StringForKey(FrameKey)?.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			if (saved?.Length == 4)
				SetFrame(new CGRect(saved[0], saved[1], saved[2], saved[3]), true);
			return true;
		}

		/// <summary>Puts the window in the middle of its screen's visible frame (a little above centre, as AppKit does).</summary>
		public virtual void Center()
		{
			var visible = (Screen ?? NSScreen.MainScreen).VisibleFrame;
			var x = visible.X + (visible.Width - frame.Width) / 2;
			var y = visible.Y + (visible.Height - frame.Height) * 2 / 3;
			SetFrame(new CGRect(x, y, frame.Width, frame.Height), true);
		}

		#endregion

		#region Ordering, key and main status

		public virtual bool IsVisible { get; private set; }

		public virtual bool CanBecomeKeyWindow => (StyleMask & NSWindowStyle.Titled) != 0;

		public virtual bool CanBecomeMainWindow => (StyleMask & NSWindowStyle.Titled) != 0;

		public virtual bool IsMainWindow => NSApplication.SharedApplication.MainWindow == this;

		public virtual NSWindow[] ChildWindows => childWindows.ToArray();

		internal NSWindow ParentWindow { get; private set; }

		public virtual void AddChildWindow(NSWindow childWin, NSWindowOrderingMode place)
		{
			if (childWin == null || childWindows.Contains(childWin))
				return;
			childWin.ParentWindow?.RemoveChildWindow(childWin);
			childWindows.Add(childWin);
			childWin.ParentWindow = this;
			if (IsVisible)
				childWin.OrderFront(this);
		}

		internal void RemoveChildWindow(NSWindow childWin)
		{
			if (childWindows.Remove(childWin))
				childWin.ParentWindow = null;
		}

		internal void OrderFront(NSObject sender)
		{
			IsVisible = true;
			NSApplication.SharedApplication.AddWindow(this);
			foreach (var child in childWindows)
				child.OrderFront(sender);
		}

		internal void OrderOut(NSObject sender)
		{
			IsVisible = false;
			NSApplication.SharedApplication.WindowOrderedOut(this);
		}

		public virtual void MakeKeyAndOrderFront(NSObject sender)
		{
			OrderFront(sender);
			if (CanBecomeKeyWindow)
				NSApplication.SharedApplication.KeyWindow = this;
			if (CanBecomeMainWindow)
				NSApplication.SharedApplication.MainWindow = this;
		}

		public virtual void PerformClose(NSObject sender)
		{
			Close();
		}

		public virtual void Close()
		{
			WillClose?.Invoke(this, EventArgs.Empty);
			ParentWindow?.RemoveChildWindow(this);
			OrderOut(this);
			NSApplication.SharedApplication.RemoveWindow(this);
		}

		#endregion

		#region First responder and events

		public virtual NSResponder FirstResponder => firstResponder ?? this;

		/// <summary>
		/// As in AppKit: the current first responder is asked to resign, then the new one to become
		/// first responder; null (or a refusal) leaves the window itself as first responder.
		/// </summary>
		public virtual bool MakeFirstResponder(NSResponder aResponder)
		{
			if (aResponder == FirstResponder)
				return true;
			if (firstResponder != null && !firstResponder.ResignFirstResponder())
				return false;
			firstResponder = null;
			if (aResponder == null || aResponder == this)
				return true;
			if (!aResponder.BecomeFirstResponder())
				return false;
			firstResponder = aResponder;
			return true;
		}

		/// <summary>The shared text view that edits the text field being typed into.</summary>
		public virtual NSText FieldEditor(bool createWhenNeeded, NSObject forObject)
		{
			if (fieldEditor == null && createWhenNeeded)
				fieldEditor = new NSTextView();
			return fieldEditor;
		}

		/// <summary>The last mouse position the window saw, in its coordinates; outside the window until then.</summary>
		public virtual CGPoint MouseLocationOutsideOfEventStream { get; internal set; } = new CGPoint(-1, -1);

		/// <summary>
		/// Dispatches an event as AppKit does: mouse downs go to the view under the mouse (making it
		/// first responder when it accepts), mouse ups and drags to the view that got the down, keys to
		/// the first responder, scroll wheel to the view under the mouse.
		/// </summary>
		public virtual void SendEvent(NSEvent theEvent)
		{
			switch (theEvent.Type)
			{
				case NSEventType.LeftMouseDown:
				case NSEventType.RightMouseDown:
					MouseLocationOutsideOfEventStream = theEvent.LocationInWindow;
					mouseDownView = theEvent.TargetView ?? HitTest(theEvent.LocationInWindow);
					if (mouseDownView == null)
						return;
					if (mouseDownView != FirstResponder && mouseDownView.AcceptsFirstResponder())
						MakeFirstResponder(mouseDownView);
					mouseDownView.MouseDown(theEvent);
					break;
				case NSEventType.LeftMouseUp:
				case NSEventType.RightMouseUp:
					MouseLocationOutsideOfEventStream = theEvent.LocationInWindow;
					var target = mouseDownView ?? HitTest(theEvent.LocationInWindow);
					mouseDownView = null;
					target?.MouseUp(theEvent);
					break;
				case NSEventType.LeftMouseDragged:
					MouseLocationOutsideOfEventStream = theEvent.LocationInWindow;
					mouseDownView?.MouseDragged(theEvent);
					break;
				case NSEventType.MouseMoved:
					MouseLocationOutsideOfEventStream = theEvent.LocationInWindow;
					HitTest(theEvent.LocationInWindow)?.MouseMoved(theEvent);
					break;
				case NSEventType.ScrollWheel:
					HitTest(theEvent.LocationInWindow)?.ScrollWheel(theEvent);
					break;
				case NSEventType.KeyDown:
					FirstResponder.KeyDown(theEvent);
					break;
				case NSEventType.KeyUp:
					FirstResponder.KeyUp(theEvent);
					break;
			}
		}

		NSView HitTest(CGPoint locationInWindow)
		{
			if (IgnoresMouseEvents || contentView == null)
				return null;
			return contentView.HitTest(locationInWindow);
		}

		#endregion
	}
}
