// Stand-in for AppKit.NSImageView: a control showing an image.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSImageView", true)]
	public partial class NSImageView : NSControl
	{
		NSImage image;

		public NSImageView()
		{
		}

		public virtual NSImage Image
		{
			get => image;
			set
			{
				image = value;
				InvalidateIntrinsicContentSize();
				NeedsDisplay = true;
			}
		}

		public virtual NSImageAlignment ImageAlignment { get; set; }

		public override CGSize IntrinsicContentSize => image?.Size ?? base.IntrinsicContentSize;
	}
}
