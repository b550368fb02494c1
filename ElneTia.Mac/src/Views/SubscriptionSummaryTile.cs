/*
 * Renders a subscription summary tile made of a header, a bordered content area and a colored
 * status footer, which are 48, 126 and 40 points tall. IsActiveSubscription picks the state: null
 * shows a free message, true shows the next payment amount and date, and false shows a canceling
 * message. Each state rebuilds the content area through SetContent, which discards the previous
 * content. The price and billing-date text blocks are long-lived fields. Their attributed text is
 * rebuilt whenever the matching string property changes, so values set before switching to the
 * active state still appear once it is shown.
 */
using System;
using System.Linq;
using AppKit;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class SubscriptionSummaryTile : View
    {
        private readonly View _content;
        private readonly View _footer;
        private readonly TextBlock _date;
        private readonly TextBlock _statusText;
        private readonly TextBlock _title;
        /// <summary>
        /// Null means free, true means active and false means canceling. The field starts null,
        /// which is why the constructor calls SetFree directly: assigning null would return early.
        /// </summary>
        private bool? _isActiveSubscription;
        private string _billingPeriodicityAbbreviation;
        private string _billingPeriodicityAdjective;
        private string _nextBillingDateFormatted;
        private string _priceFormattedBald;
        /// <summary>
        /// Created once and moved into a new container each time SetActive runs, so its text
        /// survives state changes.
        /// </summary>
        private readonly TextBlock _price;

        public SubscriptionSummaryTile()
        {
            _content = new PaintedView(r => Shapes.DrawHorizontalBorders(r, Colors.GreyLighter, 1)) { TranslatesAutoresizingMaskIntoConstraints = false };
            _footer = new View { TranslatesAutoresizingMaskIntoConstraints = false };

            _date = new TextBlock { FontSize = 14, TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };
            _statusText = new TextBlock { FontFamily = "SFUIDisplay-Medium", FontSize = 14, TranslatesAutoresizingMaskIntoConstraints = false };
            _title = new TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 14, StringValue = "Plan", TextColor = Colors.CharcoalDark, TranslatesAutoresizingMaskIntoConstraints = false };
            _price = new TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 26, TextColor = Colors.CharcoalLight, TranslatesAutoresizingMaskIntoConstraints = false };

            // A layer is needed for the 1-point border and the corner radius. MasksToBounds clips
            // the header and footer backgrounds to the rounded edge.
            WantsLayer = true;
            Layer.BorderWidth = 1f;
            Layer.BorderColor = Colors.GreyLighter.CGColor;
            Layer.CornerRadius = 1;
            Layer.MasksToBounds = true;

            var footerCaption = new TextBlock { AlphaValue = .6f, FontFamily = "SFUIDisplay-Bold", FontSize = 10, StringValue = "ACCOUNT STATUS", TextColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };

            _footer.AddSubview(footerCaption);
            _footer.AddSubview(_statusText);

            _footer.AddConstraints(
                footerCaption.AtLeftOf(_footer, 15),
                footerCaption.WithSameCenterY(_footer));
            _footer.AddConstraints(
                _statusText.AtRightOf(_footer, 15),
                _statusText.WithSameCenterY(_footer));

            var header = new View { BackgroundColor = Colors.AlmostWhite, TranslatesAutoresizingMaskIntoConstraints = false };
            header.AddSubview(_title);
            header.AddConstraints(
                _title.WithSameCenterX(header),
                _title.WithSameCenterY(header));

            AddSubview(header);
            AddSubview(_content);
            AddSubview(_footer);

            AddConstraints(
                header.WithSameLeft(this),
                header.WithSameTop(this),
                header.WithSameRight(this),
                header.Height().EqualTo(48));
            AddConstraints(
                _content.WithSameLeft(this),
                _content.Below(header, 0),
                _content.WithSameRight(this),
                _content.Height().EqualTo(126));
            // The heights of 48, 126 and 40, with the header's top and the footer's bottom pinned,
            // fix the tile's total height at 214 points.
            AddConstraints(
                _footer.WithSameLeft(this),
                _footer.Below(_content, 0),
                _footer.WithSameRight(this),
                _footer.WithSameBottom(this),
                _footer.Height().EqualTo(40));

            SetFree();
        }

        public bool? IsActiveSubscription
        {
            get { return _isActiveSubscription; }
            set
            {
                if (_isActiveSubscription == value) return;
                _isActiveSubscription = value;

                if (value == null)
                {
                    SetFree();
                }
                else if (value.Value)
                {
                    SetActive();
                }
                else
                {
                    SetCanceling();
                }
            }
        }

        public string BillingPeriodicityAbbreviation
        {
            get { return _billingPeriodicityAbbreviation; }
            set
            {
                if (_billingPeriodicityAbbreviation == value) return;
                _billingPeriodicityAbbreviation = value;
                SetPriceText(PriceFormattedBald, value);
            }
        }

        public string BillingPeriodicityAdjective
        {
            get { return _billingPeriodicityAdjective; }
            set
            {
                if (_billingPeriodicityAdjective == value) return;
                _billingPeriodicityAdjective = value;
                // An adjective such as "Monthly" gives "Monthly Plan"; null, empty or whitespace
                // falls back to "Plan".
                _title.StringValue = string.IsNullOrWhiteSpace(value) ? "Plan" : $"{value} Plan";
            }
        }

        public string NextBillingDateFormatted
        {
            get { return _nextBillingDateFormatted; }
            set
            {
                if (_nextBillingDateFormatted == value) return;
                _nextBillingDateFormatted = value;
                var attributes = new NSStringAttributes { Font = UIFont.FromName(_date.FontFamily, _date.FontSize), ForegroundColor = _date.TextColor };
                // The date text reads "on " followed by the value. The range starting at 3
                // restyles just the value in the medium weight: a 6-character value gives range
                // (3, 6), and null gives "on " with an empty range.
                var text = $"on {value}".ToMutableAttributedString(attributes);
                text.AddAttribute(NSStringAttributeKey.Font, UIFont.FromName("SFUIDisplay-Medium", _date.FontSize), new NSRange(3, value?.Length ?? 0));
                _date.AttributedStringValue = text;
            }
        }

        public string PriceFormattedBald
        {
            get { return _priceFormattedBald; }
            set
            {
                if (_priceFormattedBald == value) return;
                _priceFormattedBald = value;
                SetPriceText(value, BillingPeriodicityAbbreviation);
            }
        }

        /// <summary>
        /// Builds "price/periodicity" in the 26-point bold font, then enlarges the leading price
        /// characters to 42 points. For example, "9.99" and "mo" give "9.99/mo" with range (0, 4)
        /// at 42. A null price leaves the range empty, and a null periodicity leaves nothing after
        /// the slash. Both setters pass the other stored value, so the price and periodicity can be
        /// set in either order.
        /// </summary>
        private void SetPriceText(string price, string periodicity)
        {
            var attributes = new NSStringAttributes { Font = UIFont.FromName(_price.FontFamily, _price.FontSize), ForegroundColor = _price.TextColor };
            var text = $"{price}/{periodicity}".ToMutableAttributedString(attributes);
            text.AddAttribute(NSStringAttributeKey.Font, UIFont.FromName(_price.FontFamily, 42), new NSRange(0, price?.Length ?? 0));
            _price.AttributedStringValue = text;
        }

        private void SetFree()
        {
            _footer.BackgroundColor = Colors.AlmostWhite;
            _statusText.StringValue = "FREE";
            _statusText.TextColor = Colors.Grey;

            // A new text block is built each time the tile switches to free, and it replaces
            // whatever SetContent removes.
            var textBlock = new TextBlock
            {
                Alignment = NSTextAlignment.Center,
                FontSize = 15f,
                TextColor = Colors.GreyMedium
            };

            var text = $"FREE{Environment.NewLine}Lucky you!".ToMutableAttributedString(new NSStringAttributes
            {
                Font = UIFont.FromName(textBlock.FontFamily, textBlock.FontSize),
                ForegroundColor = textBlock.TextColor,
                ParagraphStyle = new NSMutableParagraphStyle { Alignment = textBlock.Alignment }
            });
            // Range (0, 4) covers the word "FREE" on the first line, making it 32-point bold
            // charcoal while "Lucky you!" keeps the 15-point grey style.
            text.AddAttribute(NSStringAttributeKey.Font, UIFont.FromName("SFUIDisplay-Bold", 32), new NSRange(0, 4));
            text.AddAttribute(NSStringAttributeKey.ForegroundColor, Colors.CharcoalDark, new NSRange(0, 4));
            textBlock.AttributedStringValue = text;

            SetContent(textBlock);
        }

        private void SetActive()
        {
            _footer.BackgroundColor = Colors.Green;
            _statusText.StringValue = "ACTIVE";
            _statusText.TextColor = Colors.White;

            var nextPaymentCaption = new TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 10, StringValue = "NEXT PAYMENT", TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };

            var rightSide = new View { TranslatesAutoresizingMaskIntoConstraints = false };

            var dollarSignText = new TextBlock { FontFamily = "SFUIDisplay-Medium", FontSize = 20, StringValue = "$", TextColor = Colors.CharcoalLight, TranslatesAutoresizingMaskIntoConstraints = false };

            rightSide.AddSubview(dollarSignText);
            rightSide.AddSubview(_price);

            // The dollar sign sits 14 points down on the left, while the price fills the
            // container's top, right and bottom beside it.
            rightSide.AddConstraints(
                dollarSignText.WithSameLeft(rightSide),
                dollarSignText.AtTopOf(rightSide, 14));

            rightSide.AddConstraints(
                _price.ToRightOf(dollarSignText),
                _price.WithSameTop(rightSide),
                _price.WithSameRight(rightSide),
                _price.WithSameBottom(rightSide));

            // Autoresizing-mask translation is not turned off here because SetContent turns it off
            // for whatever view it receives.
            var view = new View();
            view.AddSubview(nextPaymentCaption);
            view.AddSubview(rightSide);
            view.AddSubview(_date);

            view.AddConstraints(
                nextPaymentCaption.WithSameCenterX(view),
                nextPaymentCaption.WithSameTop(view));

            view.AddConstraints(
                rightSide.WithSameCenterX(view),
                rightSide.Below(nextPaymentCaption, -8));

            // Pinning _date to the bottom means the stacked caption, price and date set this
            // view's height, and SetContent centers it vertically.
            view.AddConstraints(
                _date.WithSameCenterX(view),
                _date.Below(rightSide),
                _date.WithSameBottom(view));

            SetContent(view);
        }

        private void SetCanceling()
        {
            _footer.BackgroundColor = Colors.Buttercup;
            _statusText.StringValue = "CANCELING";
            _statusText.TextColor = Colors.White;

            var linesTextBlock = new TextBlock
            {
                Alignment = NSTextAlignment.Center,
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 30,
                StringValue = "Payments Ended",
                TextColor = Colors.CharcoalDark
            };

            // Low horizontal compression resistance lets the 30-point heading give way to the tile
            // width instead of stretching it.
            linesTextBlock.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

            SetContent(linesTextBlock);
        }

        private void SetContent(NSView view)
        {
            // Removes the previous state's view; looping over a copied array keeps the removals
            // from disturbing the loop.
            foreach (var v in _content.Subviews.ToArray())
            {
                v.RemoveFromSuperview();
            }

            view.TranslatesAutoresizingMaskIntoConstraints = false;

            _content.AddSubview(view);
            // The left and right edges are pinned and the view is centered vertically, so its own
            // content sets its height within the 126-point area.
            _content.AddConstraints(
                view.WithSameLeft(_content),
                view.WithSameCenterY(_content),
                view.WithSameRight(_content));
        }
    }
}
