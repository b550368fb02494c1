/*
 * NSScrollView that reports through Scrolled whether its content has moved off y 0. Once the
 * content is at its top or bottom edge, it passes scroll wheel events to the next responder so an
 * enclosing view can scroll instead. It learns the scroll position from the content view's
 * bounds-changed notification, observed through the exported selector.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using ReactiveUI;
using System.Reactive.Subjects;

using Memory = ElneTia.Client.Memory;

namespace ElneTia.Mac.Controls
{
	public class ScrollView : NSScrollView
	{
		private NSScroller _horizontalScroller;
		private NSScroller _verticalScroller;
		/// <summary>
		/// It starts false, so new subscribers get the current state at once and IsScrolled works
		/// before any scroll.
		/// </summary>
		private readonly BehaviorSubject<bool> _scrolled = new BehaviorSubject<bool>(false);
		

		public ScrollView(bool isOpaque = false, bool hasVerticalScroller = false)
		{
			Memory.AddRef(this);
			AutohidesScrollers = true;
			HasVerticalScroller = hasVerticalScroller;
			// Without this flag the content view posts no bounds-changed notification and Scrolled
			// never updates.
			ContentView.PostsBoundsChangedNotifications = true;
			NSNotificationCenter.DefaultCenter.AddObserver(this, new Selector("boundsDidChangeNotification"),
				BoundsChangedNotification, ContentView);
			IsOpaque = isOpaque;
		}

		public ScrollView(IntPtr ptr) : base(ptr)
		{
			Memory.AddRef(this);
		}

		public override bool IsOpaque { get; }

		public override NSScroller HorizontalScroller
		{
			get { return _horizontalScroller; }
			// Stores the scroller in the field and in base together, and turns the scroller on
			// only when a non-null one was given.
			set { HasHorizontalScroller = (base.HorizontalScroller = _horizontalScroller = value) != null; }
		}

		public override NSScroller VerticalScroller
		{
			get { return _verticalScroller; }
			set { HasVerticalScroller = (base.VerticalScroller = _verticalScroller = value) != null; }
		}

		public IObservable<bool> Scrolled => _scrolled;
		public bool IsScrolled => _scrolled.Value;

		[Export("boundsDidChangeNotification")]
		public void BoundsDidChangeNotification()
		{
			_scrolled.OnNext(ContentView.DocumentVisibleRect().Y != 0);
		}

		public override void ScrollWheel(NSEvent theEvent)
		{
			if (NextResponder != null)
			{
				// An upward delta at the top, or a downward delta at the document's bottom, cannot
				// scroll further here; && binds before ||.
				if (ContentView.DocumentVisibleRect().Y == 0 && theEvent.DeltaY > 0 ||
					ContentView.DocumentVisibleRect().Bottom == ((NSView)DocumentView).Bounds.Bottom && theEvent.DeltaY < 0)
				{
					NextResponder.ScrollWheel(theEvent);
					return;
				}
			}
			base.ScrollWheel(theEvent);
		}
	}
}
