/*
 * Builds an ANT+ help section of three instruction lines, one holding a [[USB extension cable]]
 * link, and forwards every link click to this view's own LinkClicked event.
 */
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

        public AntHelpView()
        {
            // Each label Build returns is cast to HyperlinkTextBlock, so any label of another type
            // throws InvalidCastException while the view is being constructed.
            HelpSection.Build(this, "ANT+",
                "Plug the ANT+ USB stick straight into the computer; first-generation (USB 1.0) sticks are not supported.",
                "Move the stick closer to the trainer with a [[USB extension cable]].",
                "Wake the sensor by pedaling, then wait for it to appear among the devices found.").ForEach(label =>
                    ((HyperlinkTextBlock)label).LinkClicked += (s, e) => OnLinkClicked(e));
        }

        /// <summary>
        /// Null-conditional invoke, so raising the event with no subscribers does nothing.
        /// </summary>
        void OnLinkClicked(EventArgs<string> e)
        {
            LinkClicked?.Invoke(this, e);
        }
    }
}
