// Stand-in for AppKit.NSClipView: the scroll view's content view; its bounds origin is the scroll
// position within the document view.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSClipView", true)]
	public partial class NSClipView : NSView
	{
		NSView documentView;

		public NSClipView()
		{
		}

		public override bool IsFlipped => documentView?.IsFlipped ?? false;

		public virtual NSView DocumentView
		{
			get => documentView;
			set
			{
				if (documentView == value)
					return;
				documentView?.RemoveFromSuperview();
				documentView = value;
				if (value != null)
					AddSubview(value);
			}
		}

		public virtual bool PostsBoundsChangedNotifications { get; set; }

		/// <summary>The part of the document view showing, in its coordinates.</summary>
		public virtual CGRect DocumentVisibleRect()
		{
			if (documentView == null)
				return CGRect.Empty;
			return CGRect.Intersect(ConvertRectToView(Bounds, documentView), documentView.Bounds);
		}

		public virtual void ScrollToPoint(CGPoint newOrigin)
		{
			var bounds = Bounds;
			if (bounds.Location == newOrigin)
				return;
			Bounds = new CGRect(newOrigin, bounds.Size);
			NeedsDisplay = true;
			if (PostsBoundsChangedNotifications)
				NSNotificationCenter.DefaultCenter.PostNotificationName(BoundsChangedNotification, this);
		}
	}
}
