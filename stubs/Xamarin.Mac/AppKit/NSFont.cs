// Stand-in for AppKit's NSFont: a font name and point size; no glyphs are loaded.
using System;
using Foundation;

namespace AppKit
{
	public class NSFont : NSObject
	{
		public NSFont(NSCoder coder) : base(coder)
		{
		}

		protected NSFont(NSObjectFlag t) : base(t)
		{
		}

		protected internal NSFont(IntPtr handle) : base(handle)
		{
		}

		NSFont(string fontName, nfloat pointSize)
		{
			FontName = fontName;
			PointSize = pointSize;
		}

		public virtual string FontName { get; }

		public virtual nfloat PointSize { get; }

		public static nfloat SmallSystemFontSize => 11;

		/// <summary>Every name resolves: the stand-in has no font files to miss.</summary>
		public static NSFont FromFontName(string fontName, nfloat fontSize)
		{
			if (fontName == null)
				return null;
			return new NSFont(fontName, fontSize);
		}

		public static NSFont SystemFontOfSize(nfloat fontSize) => new NSFont(".AppleSystemUIFont", fontSize);

		public static NSFont BoldSystemFontOfSize(nfloat fontSize) => new NSFont(".AppleSystemUIFontBold", fontSize);

		public override string ToString() => $"{FontName} {PointSize}pt";
	}
}
