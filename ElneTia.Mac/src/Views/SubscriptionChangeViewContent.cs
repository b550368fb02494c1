/*
 * Fills the change-plan panel. A "CURRENT" label sits beside the current plan name, with monthly
 * and annual plan buttons stacked below. A grey savings strip hangs under the annual button, and a
 * billing-date description sits at the bottom. The owner sets Current, AnnualBenefitMessage and
 * the two date strings; either date setter rebuilds the description, and a blank benefit message
 * collapses the strip. The plan buttons are public so the owner can handle their selection.
 */
using System;
using AppKit;
using System.Linq;
using System.Reactive.Linq;
using Foundation;
using CoreText;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.Views;
using WebCommands = ElneTia.Client.WebCommands;

namespace ElneTia.Mac.Views
{
    public class SubscriptionChangeViewContent : Controls.Base.View
    {
        public SubscriptionPlanButton AnnualButton { get; } = new SubscriptionPlanButton { TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// Writes the text into the strip and sizes the strip to match: non-blank text gives 34
        /// points, while null, empty or whitespace gives 0. At 0, everything below the strip moves
        /// up by 34 points.
        /// </summary>
        public string AnnualBenefitMessage { get { return _savingsText.StringValue; } set { _savingsText.StringValue = value; _savingsHeightConstraint.Constant = string.IsNullOrWhiteSpace(value) ? 0 : 34; } }

        public string Current { get { return _currentPlan.StringValue; } set { _currentPlan.StringValue = value; } }

        public SubscriptionPlanButton MonthlyButton { get; } = new SubscriptionPlanButton { TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// Kept so AnnualBenefitMessage can change the strip's height after construction. It is
        /// assigned once, in the constructor.
        /// </summary>
        readonly NSLayoutConstraint _savingsHeightConstraint;

        string _nextBillingDateFormatted;
        public string NextBillingDateFormatted
        {
            get { return _nextBillingDateFormatted; }
            // An unchanged value returns early. Otherwise the whole description is rebuilt, even
            // if PaidThruDateFormatted is still null, which then prints as nothing inside the
            // sentence.
            set
            {
                if (_nextBillingDateFormatted == value)
                    return;

                _nextBillingDateFormatted = value;
                UpdateDescription();
            }
        }

        string _paidThruDateFormatted;
        public string PaidThruDateFormatted
        {
            get { return _paidThruDateFormatted; }
            // Same as the billing date: repeats are skipped, and any change rebuilds the full
            // description using both current dates.
            set
            {
                if (_paidThruDateFormatted == value)
                    return;

                _paidThruDateFormatted = value;
                UpdateDescription();
            }
        }

        readonly Controls.TextBlock _description = new Controls.TextBlock { FontSize = 14, TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };
        readonly Controls.TextBlock _savingsText = new Controls.TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 12, TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };
        readonly Controls.TextBlock _currentPlan = new Controls.TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 20, TextColor = Colors.Green, TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionChangeViewContent()
        {
            // A low compression resistance of 50 lets the description wrap to the width its
            // constraints give it. When AppDelegate.IsYosemite is set, the wrap width is fixed at
            // 440 points.
            _description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
                _description.PreferredMaxLayoutWidth = 440;

            var currentLabel = new Controls.TextBlock
            {
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 10,
                StringValue = "CURRENT",
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            var savings = new Controls.Base.View
            {
                BackgroundColor = UIColor.FromByteRGBA(238, 238, 238, 255),
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // The savings text is only centred in the strip, so it never sets the strip's size.
            // The height constraint alone does that.
            savings.AddSubview(_savingsText);
            savings.AddConstraints(
                _savingsText.WithSameCenterX(savings),
                _savingsText.WithSameCenterY(savings));

            AddSubview(currentLabel);
            AddSubview(_currentPlan);
            AddSubview(MonthlyButton);
            AddSubview(AnnualButton);
            AddSubview(savings);
            AddSubview(_description);

            // Pulls the one constraint out of the height expression so it can be stored and its
            // Constant edited later. Single throws unless the expression yields exactly one
            // constraint.
            AddConstraint((_savingsHeightConstraint = savings.Height().EqualTo(34).ToLayoutConstraints().Single()));

            AddConstraints(
                _currentPlan.AtTopOf(this),
                _currentPlan.ToRightOf(currentLabel, 10));

            AddConstraints(
                currentLabel.AtLeftOf(this, 20),
                currentLabel.WithSameCenterY(_currentPlan));

            // The monthly button is inset 20 points on the left to line up with the "CURRENT"
            // label, and it sits 30 points under the plan name.
            AddConstraints(
                MonthlyButton.AtLeftOf(this, 20),
                MonthlyButton.Below(_currentPlan, 30),
                MonthlyButton.AtRightOf(this));

            AddConstraints(
                AnnualButton.WithSameLeft(MonthlyButton),
                AnnualButton.Below(MonthlyButton, 15),
                AnnualButton.WithSameRight(MonthlyButton));

            // The -1 offset places the strip one point closer than flush under the annual button,
            // so its top overlaps the button's bottom edge.
            AddConstraints(
                savings.WithSameLeft(AnnualButton),
                savings.Below(AnnualButton, -1),
                savings.WithSameRight(AnnualButton));

            AddConstraints(
                _description.WithSameLeft(MonthlyButton),
                _description.Below(savings, 30),
                _description.WithSameRight(MonthlyButton),
                _description.Bottom().LessThanOrEqualTo(0).BottomOf(this).Plus(30));
        }

        /// <summary>
        /// Rebuilds the description as attributed text from both date properties. The whole string
        /// first takes the description's own font and colour.
        /// </summary>
        void UpdateDescription()
        {
            var attrs = new NSStringAttributes
            {
                Font = _description.Font,
                ForegroundColor = _description.TextColor
            };

            var desc = $"Important Info: You're currently paid through {PaidThruDateFormatted}. If you change your plan, you won't be charged the new price until {NextBillingDateFormatted}.";
            var attrStr = desc.ToMutableAttributedString(attrs);
            // The first 15 characters are exactly "Important Info:", which are switched to a
            // 14-point bold face. The range is a fixed count, so changing that opening wording
            // means changing 15 too.
            attrStr.AddAttribute(CTStringAttributeKey.Font, UIFont.FromName("SFUIDisplay-Bold", 14), new NSRange(0, 15));
            _description.AttributedStringValue = attrStr;
        }
    }
}
