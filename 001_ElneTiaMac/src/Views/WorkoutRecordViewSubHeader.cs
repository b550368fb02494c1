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
    }
}
