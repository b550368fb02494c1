// Stand-in for AppKit.NSTextField: keeps its text, placeholder and colours in its cell. Typing (see
// TypeText) sets the text and raises Changed; Return ends the editing (EditingEnded) and sends the action (Activated) unless the
// DoCommandBySelector handler takes it.
using System;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
	[Register("NSTextField", true)]
	public partial class NSTextField : NSControl
	{
		public NSTextField()
		{
			Editable = true;
			Selectable = true;
			Bordered = true;
			DrawsBackground = true;
		}

		protected internal NSTextField(IntPtr handle) : base(handle)
		{
		}

		internal override NSCell CreateCell() => new NSTextFieldCell();

		public new virtual NSTextFieldCell Cell
		{
			get => (NSTextFieldCell)base.Cell;
			set => base.Cell = value;
		}

		/// <summary>Raised for each edit the user makes (controlTextDidChange:).</summary>
		public event EventHandler Changed;

		/// <summary>Raised when editing ends, the field losing the focus (controlTextDidEndEditing:).</summary>
		public event EventHandler EditingEnded;

		public NSControlCommand DoCommandBySelector { get; set; }

		public virtual string PlaceholderString
		{
			get => Cell.PlaceholderString;
			set
			{
				Cell.PlaceholderString = value;
				NeedsDisplay = true;
			}
		}

		public virtual NSAttributedString PlaceholderAttributedString
		{
			get => Cell.PlaceholderAttributedString;
			set
			{
				Cell.PlaceholderAttributedString = value;
				NeedsDisplay = true;
			}
		}

		public virtual NSColor TextColor
		{
			get => Cell.TextColor;
			set
			{
				Cell.TextColor = value;
				NeedsDisplay = true;
			}
		}

		public virtual NSColor BackgroundColor
		{
			get => Cell.BackgroundColor;
			set
			{
				Cell.BackgroundColor = value;
				NeedsDisplay = true;
			}
		}

		public virtual bool DrawsBackground
		{
			get => Cell.DrawsBackground;
			set => Cell.DrawsBackground = value;
		}

		public virtual bool Editable
		{
			get => Cell.Editable;
			set => Cell.Editable = value;
		}

		public virtual bool Selectable
		{
			get => Cell.Selectable;
			set => Cell.Selectable = value;
		}

		public virtual bool Bordered
		{
			get => Cell.Bordered;
			set => Cell.Bordered = value;
		}

		public virtual nfloat PreferredMaxLayoutWidth { get; set; }

		/// <summary>The text's estimated size, wrapped at PreferredMaxLayoutWidth when that is set.</summary>
		public override CGSize IntrinsicContentSize
		{
			get
			{
				var text = StringValue;
				if (string.IsNullOrEmpty(text))
					text = PlaceholderString;
				if (string.IsNullOrEmpty(text))
					return base.IntrinsicContentSize;
				return TextMeasure.Measure(text, Font != null ? (double)Font.PointSize : TextMeasure.DefaultPointSize, PreferredMaxLayoutWidth);
			}
		}

		public override bool AcceptsFirstResponder() => Editable || Selectable;

		public virtual void DidChange(NSNotification notification)
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}

		public virtual void DidEndEditing(NSNotification notification)
		{
			EditingEnded?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Leaving the field ends its editing, as AppKit's field editor does.</summary>
		public override bool ResignFirstResponder()
		{
			DidEndEditing(new NSNotification("NSControlTextDidEndEditingNotification", this));
			return true;
		}

		/// <summary>Sets the text as the user's typing would, raising Changed (the host's "type" command).</summary>
		internal void TypeText(string text)
		{
			StringValue = text;
			DidChange(new NSNotification("NSControlTextDidChangeNotification", this));
		}

		public override void KeyDown(NSEvent theEvent)
		{
			if (!Editable)
			{
				base.KeyDown(theEvent);
				return;
			}
			if (theEvent.KeyCode == (ushort)NSKey.Tab)
			{
				if (NextKeyView != null)
					Window?.MakeFirstResponder(NextKeyView);
				return;
			}
			if (theEvent.KeyCode == (ushort)NSKey.Return || theEvent.KeyCode == (ushort)NSKey.KeypadEnter)
			{
				if (DoCommandBySelector?.Invoke(this, null, new Selector("insertNewline:")) == true)
					return;
				// Return ends the editing, as AppKit's field editor does, then sends the action.
				DidEndEditing(new NSNotification("NSControlTextDidEndEditingNotification", this));
				SendAction();
			}
		}
	}
}
