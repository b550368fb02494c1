using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class AntHelpView : PaintedView
    {
        public event EventHandler<EventArgs<string>> LinkClicked;

        /// <summary>
        /// Null-conditional invoke, so raising the event with no subscribers does nothing.
        /// </summary>
        void OnLinkClicked(EventArgs<string> e)
        {
            LinkClicked?.Invoke(this, e);
        }
    }
}
