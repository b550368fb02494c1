/*
 * Draws a horizontal resize grip: a black fill with three grey 18-by-1-point stripes, centred near
 * the top. It turns vertical mouse drags into changes to the owning RideFullView's
 * ResizeHandlePosition. Releasing the mouse calls ResizeCompleted. The up-down resize cursor rect
 * is rebuilt on every layout so it tracks the handle's current bounds.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    public class RideFullDataViewResizeHandle : PaintedView
    {
        /// <summary>
        /// The owning view. It receives each drag delta and the end-of-resize call, and is never
        /// replaced after construction.
        /// </summary>
        private readonly RideFullView _rideFullView;

        /// <summary>
        /// The static Draw method is passed to the PaintedView base as its painting callback. Draw
        /// gets only a frame, which is why it cannot use any instance state.
        /// </summary>
        public RideFullDataViewResizeHandle(RideFullView rideFullView)
            : base(Draw)
        {
            _rideFullView = rideFullView;
        }

        public override void Layout()
        {
            base.Layout();

            // Cursor rects are fixed to the bounds that exist when they are added. Rebuilding them
            // after every layout keeps the resize cursor covering the handle's new size.
            ResetCursorRects();
        }

        public override void ResetCursorRects()
        {
            base.ResetCursorRects();

            AddCursorRect(Bounds, NSCursor.ResizeUpDownCursor);
        }

        public override void MouseDragged(NSEvent theEvent)
        {
            // Every drag event adds its own vertical delta, so the position builds up over the
            // drag. For example, three events of 2 points each move it by 6.
            _rideFullView.ResizeHandlePosition += (float) theEvent.DeltaY;
        }

        public override void MouseUp(NSEvent theEvent)
        {
            // Called on every mouse up over the handle, including a plain click with no drag.
            _rideFullView.ResizeCompleted();
        }

        /// <summary>
        /// The grip is 18 points wide, centred horizontally and placed 3 points from the frame's
        /// minimum y. For a frame 100 wide, (100 - 18) * 0.5 + 0.5 = 41.5, which floors to 41, so
        /// the grip spans x 41 to 59.
        /// </summary>
        private static void Draw(CGRect frame)
        {
            //// Dimension Declarations
            var handleFrame = new CGRect(frame.GetMinX() + System.Math.Floor((frame.Width - 18)*0.5f + 0.5f), frame.GetMinY() + 3, 18, 7);

            //// Color Declarations
            Colors.Black.SetFill();

            //// Rounded Rectangle Drawing
            UIBezierPath.FromRect(new CGRect(frame.GetMinX(), frame.GetMinY(), frame.Width, frame.Height)).Fill();

            //// Bezier 3 Drawing
            var bezier3Path = new UIBezierPath {UsesEvenOddFillRule = true};
            // Three separate closed 18-by-1 rectangles are drawn at y offsets 0, 3 and 6 inside
            // handleFrame. They do not overlap, so the even-odd fill rule fills all three as solid
            // stripes.
            bezier3Path.MoveTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY()));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX() + 18, handleFrame.GetMinY()));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX() + 18, handleFrame.GetMinY() + 1));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY() + 1));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY()));
            bezier3Path.ClosePath();
            bezier3Path.MoveTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY() + 3));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX() + 18, handleFrame.GetMinY() + 3));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX() + 18, handleFrame.GetMinY() + 4));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY() + 4));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY() + 3));
            bezier3Path.ClosePath();
            bezier3Path.MoveTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY() + 6));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX() + 18, handleFrame.GetMinY() + 6));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX() + 18, handleFrame.GetMinY() + 7));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY() + 7));
            bezier3Path.AddLineTo(new CGPoint(handleFrame.GetMinX(), handleFrame.GetMinY() + 6));
            bezier3Path.ClosePath();
            Colors.Grey.SetFill();
            bezier3Path.Fill();
        }
    }
}
