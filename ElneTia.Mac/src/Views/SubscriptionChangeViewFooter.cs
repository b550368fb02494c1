/*
 * Builds the change-plan footer: a terms line with four inline links, and Save and Close buttons
 * below it. Clicking a link runs the matching web command, chosen by comparing the clicked link's
 * text. Save and Close are only exposed, so the owner wires their actions. CreateText is static,
 * so other code can build the same terms line with its own link handler.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;
using WebCommands = ElneTia.Client.WebCommands;

namespace ElneTia.Mac.Views
{
    public class SubscriptionChangeViewFooter : PaintedView
    {
        /// <summary>
        /// The terms text sits on top; Save and, 20 points to its right, Close sit 20 points below
        /// it, and their bottom sets the footer's height.
        /// </summary>
        public SubscriptionChangeViewFooter()
        {
            SaveButton = new OutlinedButton {
                Style = OutlineButtonStyle.Green,
                Title = "Save",
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            CloseButton = new OutlinedButton {
                Style = OutlineButtonStyle.Light,
                Title = "Close",
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            var text = CreateText(OnLinkClicked);

            AddSubview(text);
            AddSubview(SaveButton);
            AddSubview(CloseButton);

            this.AddConstraints(
                text.WithSameLeft(this),
                text.WithSameTop(this),
                text.WithSameRight(this)
            );

            this.AddConstraints(
                SaveButton.WithSameLeft(this),
                SaveButton.Below(text, 20),
                SaveButton.WithSameBottom(this),
                SaveButton.Height().EqualTo(40)
            );

            this.AddConstraints(
                CloseButton.ToRightOf(SaveButton, 20),
                CloseButton.WithSameTop(SaveButton),
                CloseButton.WithSameBottom(SaveButton)
            );
        }

        public NSButton CloseButton { get; }

        public NSButton SaveButton { get; }

        /// <summary>
        /// The double-bracketed words mark the links for HyperlinkTextBlock.Format. They are also
        /// the exact strings OnLinkClicked compares against, so renaming a link means changing both
        /// places.
        /// </summary>
        public static TextBlock CreateText(Action<EventArgs<string>> onLinkClicked = null)
        {
            var attrStr = HyperlinkTextBlock.Format($"By switching your plan you agree to:{Environment.NewLine}[[Terms and Conditions]], [[Privacy Policy]], [[Disclaimer]] and our [[Refund Policy]].");
            var textBlock = new HyperlinkTextBlock { AttributedStringValue = attrStr, TranslatesAutoresizingMaskIntoConstraints = false };
            // With no handler passed, clicks are still raised but ignored, because the
            // null-conditional Invoke does nothing on null.
            textBlock.LinkClicked += (s, e) => onLinkClicked?.Invoke(e);
            // A low compression resistance of 50 lets the terms text wrap rather than widen the
            // footer. When AppDelegate.IsYosemite is set, the wrap width is fixed at 490 points.
            textBlock.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
                textBlock.PreferredMaxLayoutWidth = 490;
            return textBlock;
        }

        /// <summary>
        /// Dispatches on the clicked link's text, and each command runs with a null parameter. Any
        /// text that matches none of the four strings does nothing.
        /// </summary>
        void OnLinkClicked(EventArgs<string> e)
        {
            if ("Disclaimer" == e.Item)
                WebCommands.ViewDisclaimer.Execute(null);
            else if ("Privacy Policy" == e.Item)
                WebCommands.ViewPrivacyPolicy.Execute(null);
            else if ("Refund Policy" == e.Item)
                WebCommands.ViewRefundPolicy.Execute(null);
            else if ("Terms and Conditions" == e.Item)
                WebCommands.ViewTermsAndConditions.Execute(null);
        }
    }
}
