// Stand-in for AppKit.NSSecureTextField: a text field whose text is not to be shown.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSSecureTextField", true)]
	public partial class NSSecureTextField : NSTextField
	{
		public NSSecureTextField()
		{
		}
	}
}
