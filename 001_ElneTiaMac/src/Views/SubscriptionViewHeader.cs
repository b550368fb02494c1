using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Painted header that exposes its Title text block to callers.
    /// </summary>
    public class SubscriptionViewHeader : PaintedView
    {
        public TextBlock Title { get; }
    }
}
