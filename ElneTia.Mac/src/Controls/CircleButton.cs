/*
 * A round button drawn as an open light grey circle when idle and as a filled, lighter circle on
 * hover, press or selection. Its intrinsic size is a square twice the constructor radius: radius 6
 * gives 12 by 12.
 */
using System;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class CircleButton : Button
    {
        readonly float _diameter;

        public CircleButton (float radius) : base (false, false)
        {
            _diameter = radius * 2f;
            SetPainter (Draw, ControlState.Normal);
            SetPainter (DrawSelected, ControlState.MouseOver);
            SetPainter (DrawSelected, ControlState.Pressed);
            SetPainter (DrawSelected, ControlState.Selected);
        }

        public override CGSize IntrinsicContentSize
            => new CGSize (_diameter, _diameter);

        /// <summary>
        /// The circle fits the shorter side of the frame, so a frame that is not square still gets
        /// a round shape.
        /// </summary>
        static void Draw (CGRect frame)
            => Shapes.DrawIconCircleOpen (Colors.GreyLight, (nfloat)(float)Math.Min (frame.Width, frame.Height));

        static void DrawSelected (CGRect frame)
            => Shapes.DrawIconCircleClosed (Colors.GreyLighter, (nfloat)(float)Math.Min (frame.Width, frame.Height));
    }
}
