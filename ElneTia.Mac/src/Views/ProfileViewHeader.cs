/*
 * Builds the profile header: a bold "Account" title above a 60-point avatar, with the name to the
 * avatar's right and below it a username followed by "(logout)". The base PaintedView draws the
 * bottom rule through the delegate handed to its constructor, and every child is placed with Auto
 * Layout. The avatar's bottom constraint sets the header's height. The username starts as an empty
 * string and no avatar image is set here, so the owner fills them through the public members.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Exposes the avatar, name fields and logout button so the owner can fill them and handle
    /// logout.
    /// </summary>
    public class ProfileViewHeader : PaintedView
    {
        /// <summary>
        /// Draws a 1-point rule across the full width at y = Height - 1.
        /// </summary>
        public ProfileViewHeader() : base(r => {
            Shapes.DrawHorizontalLine(new CGPoint(0, r.Height - 1), Colors.GreyLighter, r.Width, 1);
        })
        {
            Title = new TextBlock {
                Alignment = NSTextAlignment.Left,
                StringValue = "Account",
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 24,
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            Avatar = new NSImageView {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            Name = new TextBlock {
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 20,
                TextColor = Colors.CharcoalLight,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // The username and both parentheses share one 14-point grey style, so the "(logout)"
            // text matches the username.
            Username = CreateText(string.Empty);
            LeftParen = CreateText("(");
            RightParen = CreateText(")");

            // The link's colour follows its state: blue by default, then the hover and pressed
            // variants.
            LogoutButton = new LinkButton {
                FontFamily = "SFUIDisplay-Regular",
                FontSize = 14,
                DefaultColor = Colors.Blue,
                HoverColor = Colors.BlueHover,
                PressedColor = Colors.BlueActive,
                Title = "logout",
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // All children join the hierarchy before any constraint ties them to this view, since
            // AppKit constraints need both views in one hierarchy.
            AddSubview(Title);
            AddSubview(Avatar);
            AddSubview(Name);
            AddSubview(Username);
            AddSubview(LeftParen);
            AddSubview(LogoutButton);
            AddSubview(RightParen);

            this.AddConstraints(
                Title.WithSameLeft(this),
                Title.WithSameTop(this)
            );

            // The avatar's bottom, 30 points above the rule, sets the header's height.
            this.AddConstraints(
                Avatar.WithSameLeft(this),
                Avatar.Below(Title, 30),
                Avatar.Width().EqualTo(60),
                Avatar.Height().EqualTo(60),
                Avatar.AtBottomOf(this, 30)
            );

            // The name sits 8 points below the avatar's top and is pinned to the right edge, so
            // its width is bounded by the header.
            this.AddConstraints(
                Name.ToRightOf(Avatar, 15),
                Name.AtTopOf(Avatar, 8),
                Name.AtRightOf(this)
            );

            // "(logout)" follows the username on its baseline.
            this.AddConstraints(
                Username.WithSameLeft(Name),
                Username.Below(Name, 4),
                LeftParen.ToRightOf(Username, 5),
                LeftParen.WithSameBaseline(Username),
                LogoutButton.ToRightOf(LeftParen),
                LogoutButton.WithSameCenterY(LeftParen),
                RightParen.ToRightOf(LogoutButton),
                RightParen.WithSameBaseline(Username)
            );
        }

        public NSImageView Avatar { get; }
        public TextBlock Title { get; }
        public TextBlock Name { get; }
        public TextBlock Username { get; }
        /// <summary>
        /// These two are writable fields, but the subviews and constraints above keep the instances
        /// created in the constructor.
        /// </summary>
        public TextBlock LeftParen;
        public TextBlock RightParen;
        public NSButton LogoutButton { get; }

        /// <summary>
        /// Font family and alignment are not set, so they keep TextBlock's defaults.
        /// </summary>
        static TextBlock CreateText(string text)
        {
            return new TextBlock {
                FontSize = 14,
                StringValue = text,
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
        }
    }
}
