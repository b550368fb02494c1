/*
 * Builds a two-line badge. The top line is a grey "Scheduled" pill sized to its label, and the
 * bottom line is a date. Both are stacked vertically with no spacing. Refresh fills in the date
 * and shows the badge, or clears the date and hides the whole view when given null.
 */
using System;
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.DebuggingTools;

namespace ElneTia.Mac.Views
{
    public class ScheduledDateView : NSStackView
    {
        /// <summary>
        /// Pill background behind the "Scheduled" label. Its hugging is 1000 and its compression
        /// resistance 249, so it keeps to its label's width.
        /// </summary>
        private View ScheduledLabelBackground { get; } = new View { BackgroundColor = Colors.GreyLighter, TranslatesAutoresizingMaskIntoConstraints = false };
        private TextBlock ScheduledLabel { get; } = new TextBlock { StringValue = "Scheduled", FontSize = 10, FontFamily = "SFUIDisplay-Bold", TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };
        /// <summary>
        /// The date line, filled in by Refresh.
        /// </summary>
        public TextBlock NextScheduledDateLabel { get; } = new TextBlock { FontSize = 10, TextColor = Colors.BlackLighter, TranslatesAutoresizingMaskIntoConstraints = false };

        public ScheduledDateView()
        {
            Orientation = NSUserInterfaceLayoutOrientation.Vertical;
            Spacing = 0;

            ScheduledLabel.SetContentHuggingPriorityForOrientation(1000, NSLayoutConstraintOrientation.Horizontal);
            ScheduledLabelBackground.SetContentHuggingPriorityForOrientation(1000, NSLayoutConstraintOrientation.Horizontal);
            ScheduledLabelBackground.SetContentCompressionResistancePriority(249, NSLayoutConstraintOrientation.Horizontal);
            // Hugging of 52 is far below the pill's 1000, so spare width goes to the date line,
            // not to the pill.
            NextScheduledDateLabel.SetContentHuggingPriorityForOrientation(52, NSLayoutConstraintOrientation.Horizontal);

            ScheduledLabelBackground.AddSubview(ScheduledLabel);
            // Pads the label inside the pill by 10 points at each side and 3 at the top and
            // bottom.
            ScheduledLabelBackground.AddConstraints(
                ScheduledLabel.AtLeftOf(ScheduledLabelBackground, 10),
                ScheduledLabel.AtTopOf(ScheduledLabelBackground, 3),
                ScheduledLabel.AtRightOf(ScheduledLabelBackground, 10),
                ScheduledLabel.AtBottomOf(ScheduledLabelBackground, 3));

            var scheduledLabelSpacer = new NSView { TranslatesAutoresizingMaskIntoConstraints = false };
            scheduledLabelSpacer.AddSubview(ScheduledLabelBackground);
            // The pill's right edge may sit short of the spacer's right edge, which lets the
            // spacer span the row while the pill stays narrow.
            scheduledLabelSpacer.AddConstraints(
                ScheduledLabelBackground.WithSameLeft(scheduledLabelSpacer),
                ScheduledLabelBackground.WithSameTop(scheduledLabelSpacer),
                ScheduledLabelBackground.WithSameBottom(scheduledLabelSpacer),
                ScheduledLabelBackground.Right().LessThanOrEqualTo().RightOf(scheduledLabelSpacer));
            AddView(scheduledLabelSpacer, NSStackViewGravity.Leading);

            AddView(NextScheduledDateLabel, NSStackViewGravity.Leading);

            // LAYOUT

            this.AddConstraints(
                scheduledLabelSpacer.WithSameLeft(this),
                scheduledLabelSpacer.WithSameRight(this));

            ConstraintsVisualizer.Prepare(this);
            ConstraintsVisualizer.Prepare(ScheduledLabelBackground);
            ConstraintsVisualizer.Prepare(ScheduledLabel);
        }

        /// <summary>
        /// A non-null date is written with the current culture as abbreviated weekday, full month
        /// name, two-digit day and four-digit year, and the view is shown. Null clears the text and
        /// hides the whole view.
        /// </summary>
        public void Refresh(DateTime? date)
        {
            if (date != null)
            {
                NextScheduledDateLabel.StringValue = date.Value.ToString("ddd, MMMM dd, yyyy");
                Hidden = false;
            }
            else
            {
                NextScheduledDateLabel.StringValue = null;
                Hidden = true;
            }
        }
    }
}
