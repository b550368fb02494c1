using System;

using Foundation;
using AppKit;
using CoreGraphics;
using CoreText;

namespace ElneTia.Mac.PaintCode.Base
{
	/// <summary>
	/// Replacement font for Paint code because the default is miserable
	/// </summary>
	public class UIFont : NSFont
	{
		public const string AlternativeFontBold = "BebasNeueBold";
		public const string DefaultFont = "SFUIDisplay-Regular";
		public const string DefaultFontBold = "SFUIDisplay-Bold";
		public const string DefaultFontItalic = "SanFranciscoText-Italic";
		public const string DefaultFontBoldItalic = "SanFranciscoText-BoldItalic";
		public const string DefaultFontBoldMonospaced = "SFMono-Bold";
		public const string DefaultFontMedium = "SFUIDisplay-Medium";

		public UIFont(NSCoder coder) : base(coder)
		{
		}

		public UIFont(NSObjectFlag t) : base(t)
		{
		}

		public UIFont(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Keeps the iOS call shape UIFont.FromName(name, size) so generated drawing code compiles
		/// unchanged. The lookup itself is done by FontManager.
		/// </summary>
		public static NSFont FromName(string name, nfloat size)
		{
			return FontManager.FromName(name, size);
		}
	}

	/// <summary>
	/// Replacement for the PaintCode RKAppKitBridge
	/// </summary>
	public static class UIGraphics
	{
		/// <summary>
		/// View must set this on draw since we're not using CG anymore
		/// </summary>
		/// <value>The context.</value>
		public static CGContext Context { get; set; }

		/// <summary>
		/// Get's the current context. Needed this to maintain the structure of PaintCode.
		/// </summary>
		/// <returns>The current context.</returns>
		public static CGContext GetCurrentContext()
		{
			// Returns whatever a view last stored in Context. It is null until a view sets it, so
			// drawing calls must run after that assignment.
			return Context;
		}
	}

	/// <summary>
	/// Replacement for UIStringAttributes
	/// </summary>
	public class UIStringAttributes : NSStringAttributes
	{
		public UIStringAttributes()
		{
			// New instances start left-aligned with clipping. These match the defaults
			// CGContext.DrawString uses when no mode is passed.
			NSMutableParagraphStyle paragraphStyle = new NSMutableParagraphStyle();
			paragraphStyle.Alignment = NSTextAlignment.Left;
			paragraphStyle.LineBreakMode = NSLineBreakMode.Clipping;
			ParagraphStyle = paragraphStyle;
		}

		public UIStringAttributes(NSDictionary dictionary) : base(dictionary)
		{
		}

		/// <summary>
		/// Kept only on this object, not in the attribute dictionary. It starts at the enum's zero
		/// value. NSStringExtensions.DrawString reads it from here.
		/// </summary>
		public NSTextBlockVerticalAlignment VerticalAlignment { get; set; }

		public NSTextAlignment Alignment
		{
			get { return ParagraphStyle.Alignment; }
			set
			{
				// A fresh paragraph style is built on each set and the other setting is copied
				// across. Setting Alignment therefore keeps the current LineBreakMode, and the
				// reverse.
				var paragraphStyle = new NSMutableParagraphStyle();
				paragraphStyle.Alignment = value;
				paragraphStyle.LineBreakMode = LineBreakMode;
				ParagraphStyle = paragraphStyle;
			}
		}

		public NSLineBreakMode LineBreakMode
		{
			get { return ParagraphStyle.LineBreakMode; }
			set
			{
				NSMutableParagraphStyle paragraphStyle = new NSMutableParagraphStyle();
				paragraphStyle.Alignment = Alignment;
				paragraphStyle.LineBreakMode = value;
				ParagraphStyle = paragraphStyle;
			}
		}
	}

	/// <summary>
	/// UITextAlignment enum class to shadow UITextAlignment on iOS which does not actually exist on Mac.
	/// </summary>
	public static class UITextAlignment
	{
		/// <summary>
		/// Lets iOS-style code such as UITextAlignment.Center compile against the AppKit values.
		/// </summary>
		public static readonly NSTextAlignment Left = NSTextAlignment.Left;
		public static readonly NSTextAlignment Right = NSTextAlignment.Right;
		public static readonly NSTextAlignment Center = NSTextAlignment.Center;
		public static readonly NSTextAlignment Justified = NSTextAlignment.Justified;
		public static readonly NSTextAlignment Natural = NSTextAlignment.Natural;
	}
}
