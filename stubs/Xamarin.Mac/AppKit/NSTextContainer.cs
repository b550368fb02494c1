// Stand-in for AppKit's NSTextContainer: the area text is laid out in.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public class NSTextContainer : NSObject
	{
		public nfloat LineFragmentPadding { get; set; } = 5;

		public CGSize ContainerSize { get; set; }

		/// <summary>The older name of ContainerSize.</summary>
		public CGSize Size
		{
			get => ContainerSize;
			set => ContainerSize = value;
		}
	}
}
