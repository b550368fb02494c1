// Stand-in for AppKit.NSView: a plain managed view that keeps its frame (bounds derived), subviews,
// superview, window, hidden state, alpha, layer, tracking areas and constraints. Nothing is painted and
// no constraint is solved; "needs display/layout/constraints" are flags the host's loop may act on.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using CoreImage;
using Foundation;

namespace AppKit
{
	[Register("NSView", true)]
	public partial class NSView : NSResponder
	{
		public static readonly nfloat NoIntrinsicMetric = -1;

		public static NSString BoundsChangedNotification { get; } = new NSString("NSViewBoundsDidChangeNotification");

		readonly List<NSView> subviews = new List<NSView>();
		readonly List<NSLayoutConstraint> constraints = new List<NSLayoutConstraint>();
		readonly List<NSTrackingArea> trackingAreas = new List<NSTrackingArea>();
		readonly Dictionary<NSLayoutConstraintOrientation, float> huggingPriority = new Dictionary<NSLayoutConstraintOrientation, float>();
		readonly Dictionary<NSLayoutConstraintOrientation, float> compressionResistance = new Dictionary<NSLayoutConstraintOrientation, float>();
		CGRect frame;
		CGPoint boundsOrigin;
		NSView superview;
		NSWindow window;
		bool hidden;
		bool wantsLayer;
		CALayer layer;

		public NSView()
		{
		}

		public NSView(NSCoder coder) : base(coder)
		{
		}

		protected internal NSView(IntPtr handle) : base(handle)
		{
		}

		public NSView(CGRect frameRect)
		{
			frame = frameRect;
		}

		#region Geometry

		public virtual CGRect Frame
		{
			get => frame;
			set
			{
				// As in AppKit, a size change goes through SetFrameSize, which subclasses override.
				frame.Location = value.Location;
				if (frame.Size != value.Size)
					SetFrameSize(value.Size);
			}
		}

		public virtual void SetFrameSize(CGSize newSize)
		{
			if (frame.Size == newSize)
				return;
			// Subviews keep their frames here, whereas AppKit, when the view autoresizes its
			// subviews, resizes them by their autoresizing masks.
			frame.Size = newSize;
			NeedsLayout = true;
			NeedsDisplay = true;
		}

		public virtual CGRect Bounds
		{
			get => new CGRect(boundsOrigin, frame.Size);
			set
			{
				// A new bounds size resizes the frame here, whereas AppKit rescales the view's
				// inner coordinates and leaves the frame as it was.
				boundsOrigin = value.Location;
				if (frame.Size != value.Size)
					SetFrameSize(value.Size);
			}
		}

		public virtual bool IsFlipped => false;

		public virtual bool IsOpaque => false;

		public virtual CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, NoIntrinsicMetric);

		/// <summary>No layout solving: the fitting size is the intrinsic size where there is one, else the frame size.</summary>
		public virtual CGSize FittingSize
		{
			get
			{
				var size = IntrinsicContentSize;
				return new CGSize(size.Width == NoIntrinsicMetric ? frame.Width : size.Width,
					size.Height == NoIntrinsicMetric ? frame.Height : size.Height);
			}
		}

		public virtual void InvalidateIntrinsicContentSize()
		{
			NeedsLayout = true;
			superview?.SetNeedsLayoutFlag();
		}

		public virtual NSViewResizingMask AutoresizingMask { get; set; }

		public virtual bool TranslatesAutoresizingMaskIntoConstraints { get; set; } = true;

		CGPoint ConvertToSuperview(CGPoint point)
		{
			var x = point.X - boundsOrigin.X;
			var y = point.Y - boundsOrigin.Y;
			var parentFlipped = superview?.IsFlipped ?? false;
			if (IsFlipped != parentFlipped)
				y = frame.Height - y;
			return new CGPoint(frame.X + x, frame.Y + y);
		}

		CGPoint ConvertFromSuperview(CGPoint point)
		{
			var x = point.X - frame.X;
			var y = point.Y - frame.Y;
			var parentFlipped = superview?.IsFlipped ?? false;
			if (IsFlipped != parentFlipped)
				y = frame.Height - y;
			return new CGPoint(x + boundsOrigin.X, y + boundsOrigin.Y);
		}

		/// <summary>The point in the coordinates of the window's content (bottom-left origin).</summary>
		CGPoint ConvertToBase(CGPoint point)
		{
			for (var view = this; view != null; view = view.superview)
				point = view.ConvertToSuperview(point);
			return point;
		}

		CGPoint ConvertFromBase(CGPoint point)
		{
			var chain = new List<NSView>();
			for (var view = this; view != null; view = view.superview)
				chain.Add(view);
			for (var i = chain.Count - 1; i >= 0; i--)
				point = chain[i].ConvertFromSuperview(point);
			return point;
		}

		public virtual CGPoint ConvertPointFromView(CGPoint aPoint, NSView aView)
		{
			var basePoint = aView == null ? aPoint : aView.ConvertToBase(aPoint);
			return ConvertFromBase(basePoint);
		}

		public virtual CGPoint ConvertPointToView(CGPoint aPoint, NSView aView)
		{
			var basePoint = ConvertToBase(aPoint);
			return aView == null ? basePoint : aView.ConvertFromBase(basePoint);
		}

		public virtual CGRect ConvertRectToView(CGRect aRect, NSView aView)
		{
			var a = ConvertPointToView(aRect.Location, aView);
			var b = ConvertPointToView(new CGPoint(aRect.Right, aRect.Bottom), aView);
			return new CGRect(NMath.Min(a.X, b.X), NMath.Min(a.Y, b.Y), (nfloat)Math.Abs((double)(b.X - a.X)), (nfloat)Math.Abs((double)(b.Y - a.Y)));
		}

		/// <summary>The farthest descendant (or this view) under the point, given in the superview's coordinates.</summary>
		public virtual NSView HitTest(CGPoint aPoint)
		{
			if (hidden || !frame.Contains(aPoint))
				return null;
			var local = ConvertFromSuperview(aPoint);
			for (var i = subviews.Count - 1; i >= 0; i--)
			{
				var hit = subviews[i].HitTest(local);
				if (hit != null)
					return hit;
			}
			return this;
		}

		/// <summary>Asks the enclosing clip view (if any) to scroll so that the rectangle shows.</summary>
		public virtual bool ScrollRectToVisible(CGRect aRect)
		{
			for (NSView view = this; view != null; view = view.superview)
			{
				if (view.superview is NSClipView clip)
				{
					var rect = ConvertRectToView(aRect, clip);
					var visible = clip.Bounds;
					var origin = visible.Location;
					// Only the vertical offset moves here, whereas AppKit scrolls horizontally as
					// well.
					if (rect.Bottom > visible.Bottom)
						origin.Y += rect.Bottom - visible.Bottom;
					if (rect.Top < origin.Y)
						origin.Y = rect.Top;
					if (origin == visible.Location)
						return false;
					clip.ScrollToPoint(origin);
					return true;
				}
			}
			return false;
		}

		public virtual void ScrollPoint(CGPoint aPoint)
		{
			for (NSView view = this; view != null; view = view.superview)
			{
				if (view.superview is NSClipView clip)
				{
					clip.ScrollToPoint(ConvertPointToView(aPoint, clip));
					return;
				}
			}
		}

		#endregion

		#region Hierarchy

		public virtual NSView[] Subviews
		{
			get => subviews.ToArray();
			set
			{
				foreach (var view in subviews.ToArray())
					view.RemoveFromSuperview();
				foreach (var view in value ?? new NSView[0])
					AddSubview(view);
			}
		}

		public virtual NSView Superview => superview;

		public virtual NSWindow Window => superview != null ? superview.Window : window;

		public override NSResponder NextResponder
		{
			get => base.NextResponder ?? (NSResponder)superview ?? window;
			set => base.NextResponder = value;
		}

		public virtual void AddSubview(NSView aView)
		{
			InsertSubview(aView, subviews.Count);
		}

		public virtual void AddSubview(NSView aView, NSWindowOrderingMode place, NSView otherView)
		{
			if (aView == null)
				return;
			if (aView.superview == this)
				subviews.Remove(aView);
			var index = otherView == null ? -1 : subviews.IndexOf(otherView);
			if (index < 0)
				index = place == NSWindowOrderingMode.Below ? 0 : subviews.Count;
			else if (place == NSWindowOrderingMode.Above)
				index++;
			if (aView.superview == this)
			{
				subviews.Insert(index, aView);
				NeedsDisplay = true;
				return;
			}
			InsertSubview(aView, index);
		}

		void InsertSubview(NSView aView, int index)
		{
			if (aView == null || aView == this)
				return;
			var oldWindow = aView.Window;
			if (aView.superview != null)
			{
				if (aView.superview == this)
				{
					subviews.Remove(aView);
					subviews.Add(aView);
					return;
				}
				aView.RemoveFromSuperviewCore(false);
			}
			subviews.Insert(Math.Min(index, subviews.Count), aView);
			aView.superview = this;
			aView.ViewDidMoveToSuperview();
			if (Window != oldWindow)
				aView.MovedToWindow();
			DidAddSubview(aView);
			NeedsLayout = true;
			NeedsDisplay = true;
		}

		public virtual void RemoveFromSuperview()
		{
			RemoveFromSuperviewCore(true);
		}

		void RemoveFromSuperviewCore(bool notifyMove)
		{
			var parent = superview;
			if (parent == null)
				return;
			var oldWindow = Window;
			parent.WillRemoveSubview(this);
			parent.subviews.Remove(this);
			// As in AppKit, constraints held above that tie this view (or a view inside it) to the
			// rest of the hierarchy go with it.
			for (var ancestor = parent; ancestor != null; ancestor = ancestor.superview)
				foreach (var constraint in ancestor.constraints.ToArray())
					if (IsInside(constraint.FirstItem) || IsInside(constraint.SecondItem))
						ancestor.RemoveConstraint(constraint);
			superview = null;
			if (notifyMove)
			{
				ViewDidMoveToSuperview();
				if (oldWindow != null)
					MovedToWindow();
			}
			parent.NeedsLayout = true;
			parent.NeedsDisplay = true;
		}

		/// <summary>Set by NSWindow on its content view.</summary>
		internal void SetWindow(NSWindow value)
		{
			var old = Window;
			window = value;
			if (old != value)
				MovedToWindow();
		}

		void MovedToWindow()
		{
			ViewDidMoveToWindow();
			foreach (var view in subviews.ToArray())
				view.MovedToWindow();
		}

		public virtual void WillRemoveSubview(NSView subview)
		{
		}

		public virtual void DidAddSubview(NSView subview)
		{
		}

		public virtual void ViewDidMoveToSuperview()
		{
		}

		public virtual void ViewDidMoveToWindow()
		{
		}

		bool IsInside(NSObject item) => item is NSView view && view.IsDescendantOf(this);

		internal bool IsDescendantOf(NSView aView)
		{
			for (var view = this; view != null; view = view.superview)
				if (view == aView)
					return true;
			return false;
		}

		#endregion

		#region Appearance and display

		public virtual bool Hidden
		{
			get => hidden;
			set
			{
				if (hidden == value)
					return;
				hidden = value;
				superview?.SetNeedsLayoutFlag();
				NeedsDisplay = true;
			}
		}

		public virtual nfloat AlphaValue { get; set; } = 1;

		public virtual bool WantsLayer
		{
			get => wantsLayer;
			set
			{
				wantsLayer = value;
				if (value && layer == null)
					layer = new CALayer();
			}
		}

		public virtual CALayer Layer
		{
			get => layer;
			set => layer = value;
		}

		public virtual NSViewLayerContentsRedrawPolicy LayerContentsRedrawPolicy { get; set; }

		public virtual NSFocusRingType FocusRingType { get; set; }

		public virtual NSAppearance Appearance { get; set; }

		public virtual NSShadow Shadow { get; set; }

		/// <summary>Core Image filters applied to the view's content (kept, not applied).</summary>
		public virtual CIFilter[] ContentFilters { get; set; }

		public virtual string ToolTip { get; set; }

		/// <summary>The view that gets the focus when Tab is pressed in this one.</summary>
		public virtual NSView NextKeyView { get; set; }

		public virtual string Identifier { get; set; }

		/// <summary>The animator proxy: the stand-in does not animate, changes through it apply at once.</summary>
		public virtual NSView Animator => this;

		public virtual bool NeedsDisplay { get; set; }

		public virtual void SetNeedsDisplayInRect(CGRect invalidRect)
		{
			// The whole view is flagged here, whereas AppKit marks only the given rectangle as
			// needing display.
			NeedsDisplay = true;
		}

		public virtual void DrawRect(CGRect dirtyRect)
		{
		}

		public virtual void ResetCursorRects()
		{
		}

		/// <summary>
		/// The rectangle and cursor are dropped here, whereas AppKit registers them so the cursor
		/// changes over that area.
		/// </summary>
		public virtual void AddCursorRect(CGRect aRect, NSCursor anObj)
		{
		}

		#endregion

		#region Layout

		public virtual bool NeedsLayout { get; set; } = true;

		internal void SetNeedsLayoutFlag() => NeedsLayout = true;

		public virtual bool NeedsUpdateConstraints { get; set; } = true;

		/// <summary>
		/// Does nothing here, whereas AppKit's default sets the frames of subviews that depend on
		/// constraints from the solved layout.
		/// </summary>
		public virtual void Layout()
		{
		}

		public virtual void UpdateConstraints()
		{
		}

		/// <summary>
		/// Runs the parts of a layout pass the stand-in has: UpdateConstraints where flagged, then Layout
		/// where flagged, parents before children. No constraint is solved.
		/// </summary>
		public virtual void LayoutSubtreeIfNeeded()
		{
			UpdateConstraintsForSubtreeIfNeeded();
			LayoutIfNeededCore();
		}

		void UpdateConstraintsForSubtreeIfNeeded()
		{
			foreach (var view in subviews.ToArray())
				view.UpdateConstraintsForSubtreeIfNeeded();
			if (NeedsUpdateConstraints)
			{
				NeedsUpdateConstraints = false;
				UpdateConstraints();
			}
		}

		void LayoutIfNeededCore()
		{
			if (NeedsLayout)
			{
				NeedsLayout = false;
				Layout();
			}
			foreach (var view in subviews.ToArray())
				view.LayoutIfNeededCore();
		}

		public virtual NSLayoutConstraint[] Constraints => constraints.ToArray();

		public virtual void AddConstraint(NSLayoutConstraint constraint)
		{
			if (constraint == null || constraints.Contains(constraint))
				return;
			constraints.Add(constraint);
			constraint.Holder = this;
			NeedsLayout = true;
		}

		public virtual void AddConstraints(NSLayoutConstraint[] constraints)
		{
			foreach (var constraint in constraints)
				AddConstraint(constraint);
		}

		public virtual void RemoveConstraint(NSLayoutConstraint constraint)
		{
			if (constraints.Remove(constraint))
			{
				constraint.Holder = null;
				NeedsLayout = true;
			}
		}

		public virtual void RemoveConstraints(NSLayoutConstraint[] constraints)
		{
			foreach (var constraint in constraints)
				RemoveConstraint(constraint);
		}

		public virtual void SetContentHuggingPriorityForOrientation(float priority, NSLayoutConstraintOrientation orientation)
		{
			huggingPriority[orientation] = priority;
		}

		public virtual void SetContentCompressionResistancePriority(float priority, NSLayoutConstraintOrientation orientation)
		{
			compressionResistance[orientation] = priority;
		}

		#endregion

		#region Tracking areas

		public virtual NSTrackingArea[] TrackingAreas() => trackingAreas.ToArray();

		public virtual void AddTrackingArea(NSTrackingArea trackingArea)
		{
			if (trackingArea != null && !trackingAreas.Contains(trackingArea))
				trackingAreas.Add(trackingArea);
		}

		public virtual void RemoveTrackingArea(NSTrackingArea trackingArea)
		{
			trackingAreas.Remove(trackingArea);
		}

		public virtual void UpdateTrackingAreas()
		{
		}

		#endregion

	}
}
