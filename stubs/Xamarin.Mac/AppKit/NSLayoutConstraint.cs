// Stand-in for AppKit.NSLayoutConstraint: keeps its items, attributes, relation, multiplier, constant,
// priority and whether it is active. Nothing solves it.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSLayoutConstraint", true)]
	public partial class NSLayoutConstraint : NSObject
	{
		public NSLayoutConstraint()
		{
		}

		protected internal NSLayoutConstraint(IntPtr handle) : base(handle)
		{
		}

		public static NSLayoutConstraint Create(NSObject view1, NSLayoutAttribute attribute1, NSLayoutRelation relation,
			NSObject view2, NSLayoutAttribute attribute2, nfloat multiplier, nfloat constant)
		{
			return new NSLayoutConstraint
			{
				FirstItem = view1,
				FirstAttribute = attribute1,
				Relation = relation,
				SecondItem = view2,
				SecondAttribute = attribute2,
				Multiplier = multiplier,
				Constant = constant,
			};
		}

		public virtual NSObject FirstItem { get; private set; }
		public virtual NSLayoutAttribute FirstAttribute { get; private set; }
		public virtual NSLayoutRelation Relation { get; private set; }
		public virtual NSObject SecondItem { get; private set; }
		public virtual NSLayoutAttribute SecondAttribute { get; private set; }
		public virtual nfloat Multiplier { get; private set; } = 1;
		public virtual nfloat Constant { get; set; }
		public virtual float Priority { get; set; } = (float)NSLayoutPriority.Required;
		public virtual string Identifier { get; set; }

		/// <summary>The view the constraint was added to, if any.</summary>
		internal NSView Holder { get; set; }

		/// <summary>
		/// Activating adds the constraint to the closest common ancestor of its items (as AppKit does);
		/// deactivating removes it from the view holding it.
		/// </summary>
		public virtual bool Active
		{
			get => Holder != null;
			set
			{
				if (value == Active)
					return;
				if (!value)
				{
					Holder.RemoveConstraint(this);
					return;
				}
				var holder = CommonAncestor(FirstItem as NSView, SecondItem as NSView);
				holder?.AddConstraint(this);
			}
		}

		static NSView CommonAncestor(NSView a, NSView b)
		{
			if (a == null)
				return b;
			if (b == null)
				return a;
			for (var view = a; view != null; view = view.Superview)
				if (b.IsDescendantOf(view))
					return view;
			return null;
		}

		/// <summary>The animator proxy: the stand-in does not animate, changes through it apply at once.</summary>
		public virtual NSLayoutConstraint Animator => this;
	}
}
