using CoreGraphics;

namespace ElneTia.Mac.Controls.Base
{
    /// <summary>
    /// An empty view that only reports a fixed intrinsic size to layout.
    /// </summary>
    public class Spacer : View
    {
        readonly CGSize _size;

        /// <summary>
        /// No intrinsic size either way, so the spacer takes whatever room layout leaves it.
        /// </summary>
        public Spacer() : this(new CGSize(NoIntrinsicMetric, NoIntrinsicMetric))
        {
        }

        public Spacer(CGSize size)
        {
            _size = size;
        }

        public override CGSize IntrinsicContentSize => _size;
    }
}
