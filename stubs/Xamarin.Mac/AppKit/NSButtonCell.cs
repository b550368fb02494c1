// Stand-in for AppKit.NSButtonCell: a button's cell, keeping its title and look settings.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSButtonCell", true)]
	public partial class NSButtonCell : NSActionCell
	{
		NSAttributedString attributedTitle;

		public NSButtonCell()
		{
			Bordered = true;
		}

		public override string Title
		{
			get => base.Title;
			set
			{
				base.Title = value;
				attributedTitle = null;
			}
		}

		public virtual NSAttributedString AttributedTitle
		{
			// Unlike AppKit, the derived title carries no font or alignment attributes.
			get => attributedTitle ?? new NSAttributedString(Title);
			set
			{
				base.Title = value?.Value ?? string.Empty;
				attributedTitle = value;
			}
		}

		public virtual NSAttributedString AttributedAlternateTitle { get; set; }
	}
}
