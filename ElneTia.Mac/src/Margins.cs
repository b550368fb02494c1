/*
 * Holds four edge insets plus horizontal and vertical spacing as mutable floats. Constructors fill
 * them from zero, one, two or six values.
 */
namespace ElneTia.Mac
{
    public class Margins
    {
        /// <summary>
        /// The small gap between neighbouring readouts.
        /// </summary>
        public const float Small = 10;

        public float Top { get; set; }
        public float Bottom { get; set; }
        public float Left { get; set; }
        public float Right { get; set; }
        public float VSpacing { get; set; }
        public float HSpacing { get; set; }

        /// <summary>
        /// Leaves every inset and spacing at 0.
        /// </summary>
        public Margins()
        {
        }

        /// <summary>
        /// All four edges and both spacings get the same value.
        /// </summary>
        public Margins(float all)
        {
            Top = all;
            Bottom = all;
            Right = all;
            Left = all;
            VSpacing = all;
            HSpacing = all;
        }

        /// <summary>
        /// The horizontal value fills Left, Right and HSpacing, and the vertical value fills Top,
        /// Bottom and VSpacing; Margins(8, 4) gives Left = Right = HSpacing = 8 and Top = Bottom =
        /// VSpacing = 4.
        /// </summary>
        public Margins(float allHorizontal, float allVertical)
        {
            Top = allVertical;
            Bottom = allVertical;
            Right = allHorizontal;
            Left = allHorizontal;
            VSpacing = allVertical;
            HSpacing = allHorizontal;
        }

        /// <summary>
        /// Argument order runs left, top, right, bottom, then hspacing before vspacing, which
        /// differs from the property order.
        /// </summary>
        public Margins(float left, float top, float right, float bottom, float hspacing, float vspacing)
        {
            Top = top;
            Bottom = bottom;
            Right = right;
            Left = left;
            VSpacing = vspacing;
            HSpacing = hspacing;
        }
    }
}
