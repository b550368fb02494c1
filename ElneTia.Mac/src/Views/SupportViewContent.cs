/*
 * Builds the body of the support screen: an intro paragraph, a 1-point rule, then two rows of two
 * link groups. Each group is an icon, a bold link button beside it and a description below. The
 * four buttons are created by property initializers and exposed so a caller can attach their
 * actions; this view only places them. Vertical spacing is a 20-point chain from paragraph to rule
 * to top row to bottom row, and the bottom row fixes the view's bottom edge.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class SupportViewContent : View
    {
        public NSButton HelpCenterButton { get; } = CreateLinkButton("Help Center");

        public NSButton PodcastButton { get; } = CreateLinkButton("Ask a Cycling Coach");

        public NSButton BlogButton { get; } = CreateLinkButton("Training Blog");

        public NSButton SupportTicketButton { get; } = CreateLinkButton("Support Request");

        public SupportViewContent()
        {
            var paragraph = CreateParagraphLabel("As you're training to get faster, you might encounter a bump in the road along the way. When you need us, we'll always be around to lend a helping hand. Check out the resources below to find answers to your questions and get you back to training.");

			// A very low horizontal compression resistance (50) lets the side constraints narrow
			// the paragraph so it wraps instead of widening the view. When AppDelegate.IsYosemite
			// is true, a preferred wrap width of 600 is also set.
			paragraph.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
				paragraph.PreferredMaxLayoutWidth = 600;
            
			// Draws its whole rect with Shapes.DrawRectangle in GreyLighter; the constraints below
			// fix its height at 1 point, so it renders as a thin rule.
			var dottedLine = new PaintedView(r => {
                Shapes.DrawRectangle(r, Colors.GreyLighter, null, 1);
            }) {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // Each row spaces its two groups 30 points apart. The last argument to CreateGroup is
            // the icon's left inset: 2 by default and 6 for the podcast icon.
            var topGroup = new UniformHorizontalStackView(30) {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            topGroup.AddSubview(CreateGroup(_ => Icons.DrawSupportIcon(0.4f, Colors.BrandRed), HelpCenterButton, "Visit our help center for troubleshooting articles, FAQs, pairing tutorials and support videos. If you've got a question, you'll likely find the answer here.", 2));
            topGroup.AddSubview(CreateGroup(_ => Icons.DrawBlogIcon(0.5f, Colors.BrandRed), BlogButton, "Visit the ElneTia blog for training pro-tips and articles covering nutrition, training plans and more from Coach Alex and team.", 2));

            var bottomGroup = new UniformHorizontalStackView(30) {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            bottomGroup.AddSubview(CreateGroup(_ => Icons.DrawPodcastIcon(0.5f, Colors.BrandRed), PodcastButton, "Listen to the latest episode of the only podcast dedicated to making you faster.", 6));
            bottomGroup.AddSubview(CreateGroup(_ => Icons.DrawSupportRequestIcon(0.48f, Colors.BrandRed), SupportTicketButton, "Still looking for an answer? Get in touch with the support team via email for one-on-one assistance."));

            AddSubview(paragraph);
            AddSubview(dottedLine);
            AddSubview(topGroup);
            AddSubview(bottomGroup);

            AddConstraints(
                paragraph.WithSameLeft(this),
                paragraph.WithSameTop(this),
                paragraph.WithSameRight(this)
            );

            // The rule stops 30 points short of the right edge, while the paragraph and rows span
            // the full width.
            AddConstraints(
                dottedLine.WithSameLeft(this),
                dottedLine.Below(paragraph, 20),
                dottedLine.AtRightOf(this, 30),
                dottedLine.Height().EqualTo(1)
            );
            
            AddConstraints(
                topGroup.WithSameLeft(this),
                topGroup.Below(dottedLine, 20),
                topGroup.WithSameRight(this)
            );

            AddConstraints(
                bottomGroup.WithSameLeft(this),
                bottomGroup.Below(topGroup, 20),
                bottomGroup.WithSameRight(this),
                bottomGroup.WithSameBottom(this)
            );
        }

        /// <summary>
        /// Groups a 24-by-24 icon, the given button and a wrapping description. The icon is inset
        /// iconInset points from the left and aligned to the top. The button sits 6 points to its
        /// right, centred vertically on it with a 2-point offset. The description fills the width
        /// under the icon and defines the group's bottom, so the group's height follows the text.
        /// </summary>
        private static View CreateGroup(Action<CGRect> drawIcon, NSButton button, string text, float iconInset = 2)
        {
            var container = new View {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            var icon = new PaintedView(drawIcon, new CGSize(24, 24)) {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            container.AddSubview(icon);
            container.AddSubview(button);
            var label = CreateParagraphLabel(text);
			// Uses the same wrapping rule as the intro paragraph, with a preferred width of 300
			// under Yosemite.
			label.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
				label.PreferredMaxLayoutWidth = 300;
			container.AddSubview(label);

            container.AddConstraints(
                icon.AtLeftOf(container, iconInset),
                container.WithSameTop(icon)
            );

            container.AddConstraints(
                button.ToRightOf(icon, 6),
                button.WithSameCenterY(icon).Minus(2)
            );

            container.AddConstraints(
                container.WithSameLeft(label),
                label.Below(icon, 0),
                container.WithSameRight(label),
                container.WithSameBottom(label)
            );
            return container;
        }

        /// <summary>
        /// Static because the property initializers above call it before the constructor body runs.
        /// Every link shares the font, the CharcoalDark default and pressed colours, and the
        /// RedHover hover colour.
        /// </summary>
        private static NSButton CreateLinkButton(string text)
        {
            return new LinkButton {
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 17,
                DefaultColor = Colors.CharcoalDark,
                HoverColor = Colors.RedHover,
                PressedColor = Colors.CharcoalDark,
                Title = text,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
        }

        private static TextBlock CreateParagraphLabel(string text)
        {
            return new TextBlock {
                FontSize = 15,
                StringValue = text,
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
        }
    }
}
