/*
 * Builds a footer with a row of four link-style buttons separated by pipe characters, and a
 * wrapping notice text block beneath it. The link buttons are exposed as properties so other code
 * can attach click handlers, while the separators are made locally and are not reachable from
 * outside. Auto Layout stacks the link row above the notice with a 20-point gap, and that vertical
 * chain sets the footer's height.
 */
using System;
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using static ElneTia.Mac.PaintCode.Base.UIFont;
using static ElneTia.Mac.PaintCode.Base.UIColor;

namespace ElneTia.Mac.Views
{
	public class SupportViewFooter : View
	{
		#region Properties

		public NSButton DisclaimerButton { get; } = CreateLinkButton("Disclaimer");
		public NSButton PrivacyPolicyButton { get; } = CreateLinkButton("Privacy Policy");
		public NSButton RefundPolicyButton { get; } = CreateLinkButton("Refund Policy");
		public NSButton TermsAndConditionsButton { get; } = CreateLinkButton("Terms & Conditions");

		#endregion //Properties

		#region Statics

		/// <summary>
		/// Every button gets the same font and colors. When hasClick is false, PressedColor is set
		/// to Grey, the same as DefaultColor, so pressing the button shows no visual change.
		/// </summary>
		private static NSButton CreateLinkButton(string text, bool hasClick = true)
		{
			return new LinkButton
			{
				FontFamily = "SFUIDisplay-Regular",
				FontSize = (float)12.0,
				DefaultColor = Colors.Grey,
				HoverColor = Colors.Charcoal,
				PressedColor = hasClick ? Colors.CharcoalLight : Colors.Grey,
				Title = text
			};
		}

		/// <summary>
		/// Returns a new instance on each call, because one view can sit in only one superview and
		/// the row needs three separators.
		/// </summary>
		private static NSButton CreateSeparator()
		{
			return CreateLinkButton("|", hasClick: false);
		}

		#endregion //Statics

		public SupportViewFooter()
		{
			var linkLayout = new HorizontalStackView(spacing: 10F)
			{ TranslatesAutoresizingMaskIntoConstraints = false };
			linkLayout.AddSubviews(
				DisclaimerButton, CreateSeparator(),
				PrivacyPolicyButton, CreateSeparator(),
				RefundPolicyButton, CreateSeparator(),
				TermsAndConditionsButton);

			// The year is formatted once, when the view is constructed, so a footer that stays
			// alive past a year change keeps showing the old year.
			var copyright = new TextBlock
			{
				FontSize = 12F,
				StringValue = string.Format("© 2011-{0} ElneTia, LLC. VirtualPower is a registered trademark of ElneTia, LLC. NP, IF and TSS are trademarks of Peaksware, LLC., and are used with permission. Learn more at www.trainingpeaks.com. CompuTrainer library created by Sam Example. CompuTrainer is a registered trademark of RaceMate Inc.", DateTime.Now.Year),
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			// Priority 50 lets the long notice give up width and wrap, instead of forcing the
			// footer to grow wider.
			copyright.SetContentCompressionResistancePriority(50F, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
			{
				copyright.PreferredMaxLayoutWidth = 600;
			}

			AddSubview(linkLayout);
			AddSubview(copyright);

			// The link row is pinned only at left and top, so it keeps its intrinsic width and
			// does not stretch to the right edge.
			this.AddConstraints(
				linkLayout.WithSameLeft(this),
				linkLayout.WithSameTop(this));

			this.AddConstraints(
				copyright.WithSameLeft(this),
				copyright.Below(linkLayout, 20F),
				copyright.WithSameRight(this),
				copyright.WithSameBottom(this));
		}
	}
}
