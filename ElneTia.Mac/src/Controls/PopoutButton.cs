/*
 * Adds a white popout icon to the inherited stack at the leading position, and both constructors
 * run Init to do this.
 */
using System;
using AppKit;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;
using Cirrious.FluentLayouts.Touch;
using CoreGraphics;

namespace ElneTia.Mac.Controls
{
    public class PopoutButton : DefaultButton
    {
        public PopoutButton()
        {
            Init();
        }

        public PopoutButton(IntPtr handle) : base(handle)
        {
            Init();
        }

        void Init()
        {
            var icon = new PaintedView(r => Icons.DrawPopoutIcon(r, NSColor.White), null)
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            _stack.AddView(icon, NSStackViewGravity.Leading);
            // With a constant of 0, the icon is a square 0.8 times the text block's height (20 pt
            // of text gives 16x16), and it is vertically centred on the text.
            _stack.AddConstraints(
                icon.Height().EqualTo(0).HeightOf(_textBlock).WithMultiplier(0.8f),
                icon.Width().EqualTo(0).HeightOf(_textBlock).WithMultiplier(0.8f),
                icon.WithSameCenterY(_textBlock)
            );
        }
    }
}
