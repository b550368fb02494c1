using System.Runtime.CompilerServices;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Row of workout statistics under the record header, one WorkoutStat per figure, plus the
    /// more-options list. All members are get-only, so the set of stats is fixed.
    /// </summary>
    public class WorkoutRecordViewSubHeader : PaintedView
    {
        public WorkoutStat Duration { get; }
        public WorkoutStat Np { get; }
        public WorkoutStat Tss { get; }
        public WorkoutStat If { get; }
        public WorkoutStat Kj { get; }
        public WorkoutStat Ftp { get; }
        public WorkoutStat PowerSource { get; }
        public MoreOptionsList MoreOptions { get; }

        /// <summary>
        /// The stats run left to right in one row from the left edge; the more-options button sits
        /// at the right edge, centred on the row. Its list opens below it.
        /// </summary>
        public WorkoutRecordViewSubHeader()
        {
            Duration = new WorkoutStat("Duration") { TranslatesAutoresizingMaskIntoConstraints = false };
            Np = new WorkoutStat("NP") { TranslatesAutoresizingMaskIntoConstraints = false };
            Tss = new WorkoutStat("TSS") { TranslatesAutoresizingMaskIntoConstraints = false };
            If = new WorkoutStat("IF") { TranslatesAutoresizingMaskIntoConstraints = false };
            Kj = new WorkoutStat("kJ") { TranslatesAutoresizingMaskIntoConstraints = false };
            Ftp = new WorkoutStat("FTP") { TranslatesAutoresizingMaskIntoConstraints = false };
            PowerSource = new WorkoutStat("Power Source") { TranslatesAutoresizingMaskIntoConstraints = false };
            MoreOptions = new MoreOptionsList { TranslatesAutoresizingMaskIntoConstraints = false };

            var stack = new HorizontalStackView(40) { TranslatesAutoresizingMaskIntoConstraints = false };
            stack.AddSubviews(Duration, Np, Tss, If, Kj, Ftp, PowerSource);

            AddSubview(stack);
            AddSubview(MoreOptions);

            // The three dots are drawn 5 points down and about 32 wide, so the button is 32 by 18.
            this.AddConstraints(
                stack.WithSameLeft(this),
                stack.WithSameCenterY(this),
                MoreOptions.Left().GreaterThanOrEqualTo().RightOf(stack).Plus(20),
                MoreOptions.WithSameRight(this),
                MoreOptions.WithSameCenterY(stack),
                MoreOptions.Width().EqualTo(32),
                MoreOptions.Height().EqualTo(18));
        }
    }
}
