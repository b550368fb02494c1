/*
 * NSTextField subclass with flipped coordinates, a 14-point regular default font, string-based
 * properties for font size and family, and a StringValue that turns null into an empty string.
 */
using System;
using AppKit;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls
{
    public class TextField : NSTextField
    {
        public TextField()
        {
            Client.Memory.AddRef(this);
            Font = UIFont.FromName("SFUIDisplay-Regular", 14);
        }

        public TextField(IntPtr handle) : base(handle)
        {
        }

        public float FontSize
        {
            get { return (float) Font.PointSize; }
            set
            {
                // The font is rebuilt only when Almost reports that the sizes differ, and the
                // current family name is kept.
                if (!Font.PointSize.Almost(value))
                {
                    Font = UIFont.FromName(Font.FontName, value);
                }
            }
        }

        public string FontFamily
        {
            get { return Font.FontName; }
            set
            {
                if (Font.FontName != value)
                {
                    // Changing the family keeps the current point size.
                    Font = UIFont.FromName(value, Font.PointSize);
                }
            }
        }

        public override bool IsFlipped
        {
            // Flipped, so y grows downward from the top-left corner.
            get { return true; }
        }

        public override string StringValue
        {
            get { return base.StringValue; }
            set { base.StringValue = value ?? string.Empty; }
        }
    }
}
