// Stand-in for AppKit.NSStackView: keeps its views in gravity areas (each one also a subview), its
// orientation, alignment, spacing and priorities. No layout is solved.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSStackView", true)]
	public partial class NSStackView : NSView
	{
		readonly SortedDictionary<NSStackViewGravity, List<NSView>> gravityViews = new SortedDictionary<NSStackViewGravity, List<NSView>>();
		readonly Dictionary<NSView, float> visibilityPriorities = new Dictionary<NSView, float>();
		readonly Dictionary<NSView, nfloat> customSpacing = new Dictionary<NSView, nfloat>();

		public NSStackView()
		{
		}

		public virtual NSUserInterfaceLayoutOrientation Orientation { get; set; }

		public virtual NSLayoutAttribute Alignment { get; set; } = NSLayoutAttribute.CenterX;

		public virtual nfloat Spacing { get; set; } = 8;

		public virtual NSEdgeInsets EdgeInsets { get; set; }

		/// <summary>The views of every gravity area, first area first.</summary>
		public virtual NSView[] Views => gravityViews.Values.SelectMany(v => v).ToArray();

		List<NSView> Area(NSStackViewGravity gravity)
		{
			if (!gravityViews.TryGetValue(gravity, out var list))
				gravityViews[gravity] = list = new List<NSView>();
			return list;
		}

		public virtual void AddView(NSView aView, NSStackViewGravity gravity)
		{
			InsertView(aView, (nuint)Area(gravity).Count, gravity);
		}

		public virtual void InsertView(NSView aView, nuint index, NSStackViewGravity gravity)
		{
			Forget(aView);
			var area = Area(gravity);
			area.Insert((int)Math.Min((ulong)index, (ulong)area.Count), aView);
			AddSubview(aView);
			NeedsLayout = true;
		}

		public virtual void RemoveView(NSView aView)
		{
			if (Forget(aView))
				aView.RemoveFromSuperview();
		}

		bool Forget(NSView aView)
		{
			var found = false;
			foreach (var list in gravityViews.Values)
				found |= list.Remove(aView);
			return found;
		}

		/// <summary>A view taken out of the hierarchy also leaves its gravity area.</summary>
		public override void WillRemoveSubview(NSView subview)
		{
			Forget(subview);
			base.WillRemoveSubview(subview);
		}

		/// <summary>The space after the view, instead of Spacing.</summary>
		public virtual void SetCustomSpacing(nfloat spacing, NSView afterView)
		{
			customSpacing[afterView] = spacing;
			NeedsLayout = true;
		}

		public virtual void SetVisibilityPriority(float priority, NSView aView)
		{
			visibilityPriorities[aView] = priority;
			NeedsLayout = true;
		}

		public virtual void SetHuggingPriority(float priority, NSLayoutConstraintOrientation orientation)
		{
			SetContentHuggingPriorityForOrientation(priority, orientation);
		}
	}
}
