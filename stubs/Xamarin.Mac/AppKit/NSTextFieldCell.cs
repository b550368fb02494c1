// Stand-in for AppKit.NSTextFieldCell: a text field's cell with its placeholder and colours.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSTextFieldCell", true)]
	public partial class NSTextFieldCell : NSActionCell
	{
		NSAttributedString placeholderAttributedString;
		string placeholderString;

		public NSTextFieldCell()
		{
		}

		public virtual string PlaceholderString
		{
			get => placeholderString ?? placeholderAttributedString?.Value;
			set
			{
				placeholderString = value;
				placeholderAttributedString = null;
			}
		}

		public virtual NSAttributedString PlaceholderAttributedString
		{
			get => placeholderAttributedString;
			set
			{
				placeholderAttributedString = value;
				placeholderString = null;
			}
		}

		public virtual NSColor TextColor { get; set; }

		public virtual NSColor BackgroundColor { get; set; }

		public virtual bool DrawsBackground { get; set; }

		public virtual bool AllowsEditingTextAttributes { get; set; }
	}
}
