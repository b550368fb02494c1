// Stand-in for AppKit.NSCell: holds a control's value and text settings. Controls forward their values
// to their cell, as in AppKit.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSCell", true)]
	public partial class NSCell : NSObject
	{
		NSAttributedString attributedStringValue;
		string stringValue = string.Empty;
		NSFont font;

		public NSCell()
		{
		}

		public virtual string StringValue
		{
			get => stringValue;
			set
			{
				stringValue = value ?? string.Empty;
				attributedStringValue = null;
			}
		}

		public virtual NSAttributedString AttributedStringValue
		{
			get => attributedStringValue ?? new NSAttributedString(stringValue);
			set
			{
				attributedStringValue = value;
				stringValue = value?.Value ?? string.Empty;
			}
		}

		public virtual double DoubleValue
		{
			get => double.TryParse(stringValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : 0;
			set => StringValue = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public virtual float FloatValue
		{
			get => (float)DoubleValue;
			set => DoubleValue = value;
		}

		public virtual string Title
		{
			get => StringValue;
			set => StringValue = value;
		}

		/// <summary>The system font at its regular size (13 points) until another is set, as in AppKit.</summary>
		public virtual NSFont Font
		{
			get => font ??= NSFont.SystemFontOfSize(13);
			set => font = value;
		}

		public virtual NSTextAlignment Alignment { get; set; }

		public virtual NSLineBreakMode LineBreakMode { get; set; }

		public virtual bool Enabled { get; set; } = true;

		public virtual NSCellStateValue State { get; set; }

		public virtual NSImage Image { get; set; }

		public virtual bool Highlighted { get; set; }

		public virtual bool Editable { get; set; }

		public virtual bool Selectable { get; set; }

		public virtual bool Bordered { get; set; }

		/// <summary>Where the text goes inside the given bounds: the stand-in draws no border, so all of them.</summary>
		public virtual CGRect TitleRectForBounds(CGRect theRect) => theRect;
	}
}
