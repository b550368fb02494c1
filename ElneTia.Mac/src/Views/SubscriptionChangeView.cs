/*
 * Lays out a white modal in three stacked sections (header, content and footer) and passes
 * subscription text through to the content section. It also defines SubscriptionPlanButton, which
 * draws a plan choice: a checkmark strip on the left, a large price after a dollar sign, and a
 * caption built from the period and a description. One painter serves every button state and reads
 * the Selected, MouseOver and Pressed flags itself.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    public class SubscriptionChangeView : View, IModalView
    {
        #region Properties

        public SubscriptionChangeViewContent Content { get; } = new SubscriptionChangeViewContent
        {
            BackgroundColor = Colors.White,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public SubscriptionChangeViewHeader Header { get; } = new SubscriptionChangeViewHeader
        {
            BackgroundColor = Colors.White,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public SubscriptionChangeViewFooter Footer { get; } = new SubscriptionChangeViewFooter
        {
            BackgroundColor = Colors.White,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        #endregion

        #region Constructors

        public SubscriptionChangeView()
        {
            CapturesMouse = true;

            AddSubview(Header);
            AddSubview(Content);
            AddSubview(Footer);

            // The header is inset 60 on the left and 30 on the top and right, and the content and
            // footer share its edges. At the 537-point modal width, each section is 537 − 60 − 30
            // = 447 wide. The footer's top only has to clear the content, so it stays 30 above the
            // bottom.
            this.AddConstraints(
                Header.AtLeftOf(this, 60),
                Header.AtTopOf(this, 30),
                Header.AtRightOf(this, 30),
                Header.Height().EqualTo(80f),

                Content.WithSameLeft(Header),
                Content.Below(Header, 30),
                Content.WithSameRight(Header),

                Footer.WithSameLeft(Header),
                Footer.Top().GreaterThanOrEqualTo(0).BottomOf(Content),
                Footer.WithSameRight(Header),
                Footer.AtBottomOf(this, 30)
            );
        }

        /// <summary>
        /// Builds no layout. The three sections are still created by their initialisers, but they
        /// are never added as subviews.
        /// </summary>
        public SubscriptionChangeView(IntPtr nativeObject) : base(nativeObject)
        {
        }

        #endregion

        public nfloat ModalWidth => 537f;
        
        public Subject<bool> Shown { get; } = new Subject<bool>();

        #region IPropertyTransport

        /// <summary>
        /// These four properties hold no state; each reads and writes Content directly.
        /// </summary>
        public string AnnualBenefitMessage
        {
            get { return Content.AnnualBenefitMessage; }
            set { Content.AnnualBenefitMessage = value; }
        }

        public string Current
        {
            get { return Content.Current; }
            set { Content.Current = value; }
        }

        public string NextBillingDateFormatted
        {
            get { return Content.NextBillingDateFormatted; }
            set { Content.NextBillingDateFormatted = value; }
        }

        public string PaidThruDateFormatted
        {
            get { return Content.PaidThruDateFormatted; }
            set { Content.PaidThruDateFormatted = value; }
        }
        
        #endregion
    }

    public class SubscriptionPlanButton : Button
    {
        #region Properties

        /// <summary>
        /// Set only through Period; the label shows it with a prefix.
        /// </summary>
        string _period;

        readonly TextBlock _descriptionLabel = new TextBlock
        {
            FontFamily = "SFUIDisplay-Medium",
            FontSize = 14,
            TextColor = Colors.GreyMedium,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        readonly TextBlock _denominationLabel = new TextBlock
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 20,
            TextColor = Colors.CharcoalLight,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        readonly TextBlock _priceLabel = new TextBlock
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 60,
            TextColor = Colors.CharcoalLight,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        #endregion

        #region Constructors

        public SubscriptionPlanButton() : base(true, false)
        {
            // The same painter is used for all four states, so any difference in look comes from
            // the flag checks inside Draw.
            SetPainter(Draw, Controls.Common.ControlState.Normal);
            SetPainter(Draw, Controls.Common.ControlState.MouseOver);
            SetPainter(Draw, Controls.Common.ControlState.Pressed);
            SetPainter(Draw, Controls.Common.ControlState.Selected);
            
            var captionView = new NSView { TranslatesAutoresizingMaskIntoConstraints = false };
            captionView.AddSubview(_denominationLabel);
            captionView.AddSubview(_descriptionLabel);

            // Added to captionView, the common ancestor of every view these constraints name; the
            // button is not one until captionView is added to it below.
            captionView.AddConstraints(
                _denominationLabel.WithSameLeft(captionView),
                _denominationLabel.WithSameTop(captionView),
                _denominationLabel.WithSameRight(captionView),

                _descriptionLabel.WithSameLeft(captionView),
                _descriptionLabel.Below(_denominationLabel),
                _descriptionLabel.WithSameRight(captionView),
                _descriptionLabel.WithSameBottom(captionView)
            );

            var dollarView = new TextBlock
            {
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 20,
                StringValue = "$",
                TextColor = Colors.CharcoalLight,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            AddSubview(_priceLabel);
            AddSubview(dollarView);
            AddSubview(captionView);

            // Only the price label's vertical extent is set from the button's edges. Horizontally
            // it sits between the dollar sign, 82 from the left, and the caption 2 to its right.
            // For a 90-point-high button, the checkmark strip ends at x = 62, to the left of the
            // dollar sign.
            this.AddConstraints(
                _priceLabel.AtTopOf(this, -6),
                _priceLabel.AtBottomOf(this, 6),

                dollarView.AtLeftOf(this, 82),
                dollarView.AtTopOf(_priceLabel, 24),
                dollarView.ToLeftOf(_priceLabel),

                captionView.ToRightOf(_priceLabel, 2),
                captionView.WithSameTop(dollarView)
            );
        }

        #endregion

        #region Properties

        public string Description
        {
            get { return _descriptionLabel.StringValue; }
            set { _descriptionLabel.StringValue = value; }
        }

        public string Period
        {
            get { return _period; }
            // Stores the raw value and shows it with a prefix, so "month" becomes "USD / month"
            // while the getter still returns "month".
            set { _denominationLabel.StringValue = $"USD / {(_period = value)}"; }
        }

        public string Price
        {
            get { return _priceLabel.StringValue; }
            set { _priceLabel.StringValue = value; }
        }

        #endregion

        #region Draw

        /// <summary>
        /// For a 90-point-high button, the strip is about 60 wide and the selector circle about 20
        /// across. The circle's origin is about (21, 35), which centres it vertically and roughly
        /// in the strip.
        /// </summary>
        void Draw(CGRect bounds)
        {
            var checkmarkSize = bounds.Height * 0.667f;
            var selectorSize = checkmarkSize * 0.333f;

            var g = PaintCode.Base.UIGraphics.GetCurrentContext();
            g.SaveState();

            // The transparency layer groups everything drawn below so the clip applies to all of
            // it. It must end before RestoreState.
            g.BeginTransparencyLayer(null);

            var clipPath = new NSBezierPath();
            clipPath.AppendPathWithRoundedRect(bounds, 2);
            clipPath.AddClip();

            var checkmarkBounds = new CGRect(2, 2, checkmarkSize, bounds.Height - 4);

            var checkmarkRect = new NSBezierPath();
            checkmarkRect.AppendPathWithRoundedRect(checkmarkBounds, 2);
            checkmarkRect.ClosePath();

            Colors.AlmostWhite.SetFill();
            checkmarkRect.Fill();

            Colors.GreyLighter.SetFill();
            // A 2-point divider straddles the strip's right edge.
            NSBezierPath.FromRect(new CGRect(checkmarkBounds.Right - 1, checkmarkBounds.Top, 2, checkmarkBounds.Height)).Fill();

            var selectorBounds = new CGRect((checkmarkSize - selectorSize + 2) / 2, (bounds.Height - selectorSize) / 2, selectorSize, selectorSize);
            var selector = new NSBezierPath();
            selector.AppendPathWithOvalInRect(selectorBounds);

            (Selected ? Colors.Green : Colors.White).SetFill();
            selector.Fill();

            // An unselected circle is white with a grey outline. A selected one is green with a
            // white checkmark inset 22% on each side.
            if (!Selected)
            {
                Colors.GreyLighter.SetStroke();
                selector.Stroke();
            }

            if (Selected)
            {
                var checkmarkInset = selectorSize * 0.22f;
                ViewElements.Icons.DrawCheckmarkIcon(selectorBounds.Inset(checkmarkInset, checkmarkInset), Colors.White);
            }

            // Border around the button
            var border = new NSBezierPath { LineWidth = 2 };
            // The 2-point stroke is centred on a path inset 2, so it covers points 1 to 3 from
            // each edge and stays inside the bounds.
            border.AppendPathWithRoundedRect(new CGRect(2, 2, bounds.Width - 4, bounds.Height - 4), 2);

            (MouseOver ? Colors.GreyLight : Pressed ? Colors.GreyMedium : Colors.GreyLighter).SetStroke();
            border.Stroke();

            g.EndTransparencyLayer();
            g.RestoreState();
        }

        #endregion
    }
}
