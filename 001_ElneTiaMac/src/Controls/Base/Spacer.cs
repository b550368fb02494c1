using CoreGraphics;

namespace ElneTia.Mac.Controls.Base
{
    /// <summary>
    /// An empty view that only reports a fixed intrinsic size to layout.
    /// </summary>
    public class Spacer : View
    {
        readonly CGSize _size;

        public Spacer(CGSize size)
        {
            _size = size;
        }

        public override CGSize IntrinsicContentSize => _size;
    }
}
