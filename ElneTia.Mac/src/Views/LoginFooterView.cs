/*
 * Lays out the login footer: a "Not a member yet?" label with a "Sign Up!" link beside it and a
 * version-number text block centered below. The view reports a fixed height of 81 points.
 */
using System;

using Cirrious.FluentLayouts.Touch;

using AppKit;
using CoreGraphics;
using Foundation;

using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class LoginFooterView : View
    {
        public TextBlock SignUpLabel { get; } = new TextBlock
        {
            FontSize = 15,
            StringValue = "Not a member yet?",
            TextColor = Colors.GreyLight,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public NSButton SignUpLink { get; } = new LinkButton
        {
            FontSize = 15,
            Title = "Sign Up!",
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        public TextBlock VersionNumber { get; } = new TextBlock
        {
            TextColor = Colors.Grey,
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        public LoginFooterView()
        {
            AddSubview(SignUpLabel);
            AddSubview(SignUpLink);
            AddSubview(VersionNumber);

            // The label's center sits 30 points left of the view's center, which leaves room for
            // the link on its right.
            this.AddConstraints(
                SignUpLabel.WithSameCenterX(this).Minus(30),
                SignUpLabel.AtTopOf(this, 14)
            );
            
            // The link sits directly right of the label with no gap, and its bottom is 1 point
            // lower than the label's.
            this.AddConstraints(
                SignUpLink.ToRightOf(SignUpLabel, 0),
                SignUpLink.WithSameBottom(SignUpLabel).Plus(1)
            );
            
            this.AddConstraints(
                VersionNumber.Below(SignUpLink),
                VersionNumber.WithSameCenterX(this)
            );
        }
        
        public LoginFooterView(nint ptr) : base(ptr)
        {
            
        }

        /// <summary>
        /// Only the height of 81 is reported; the width is left to the surrounding constraints.
        /// </summary>
        public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, 81);
    }
}
