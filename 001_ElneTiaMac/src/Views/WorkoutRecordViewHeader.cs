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
    /// Header of a saved workout record. The controls are get-only, so callers bind to these
    /// instances rather than replace them.
    /// </summary>
    public class WorkoutRecordViewHeader : PaintedView
    {
        public TextBlock Title { get; }
        public TextBlock RiddenOn { get; }
        public FavoriteButton FavoriteButton { get; }
        public PopoutButton AnalyzeRideButton { get; }
    }
}
