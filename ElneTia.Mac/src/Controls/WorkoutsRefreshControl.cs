/*
 * Shows either a square sync button or, while syncing, a small spinner with a status label to its
 * left, all pinned to the control's right edge. The button and the spinner share that edge, and
 * IsSyncing makes only one of them visible at a time. SyncButton draws a filled square behind a
 * white sync icon, in a different fill on mouse-over.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class WorkoutsRefreshControl : View
    {
        public Button RefreshButton { get; } = new SyncButton { TranslatesAutoresizingMaskIntoConstraints = false };
        public LoadingSpinner Spinner { get; } = new LoadingSpinner(new CGSize(20, 20)) { TranslatesAutoresizingMaskIntoConstraints = false };
        public TextBlock SyncStatus { get; } = new TextBlock { Alignment = NSTextAlignment.Right, FontSize = 12f, TextColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };

        public WorkoutsRefreshControl()
        {
            BackgroundColor = NSColor.Clear;

            AddSubview(RefreshButton);
            AddSubview(Spinner);
            AddSubview(SyncStatus);

            // The button fills the control's height at the right edge, and its width is tied to
            // its own height.
            this.AddConstraints(
                RefreshButton.WithSameTop(this),
                RefreshButton.WithSameRight(this),
                RefreshButton.WithSameBottom(this),
                RefreshButton.Width().EqualTo(0).HeightOf(RefreshButton));

            this.AddConstraints(
                Spinner.WithSameCenterY(this),
                Spinner.WithSameRight(this));

            // The status text fills the space from the left edge to 5 points before the spinner.
            this.AddConstraints(
                SyncStatus.WithSameLeft(this),
                SyncStatus.WithSameCenterY(this),
                SyncStatus.ToLeftOf(Spinner, 5f));
        }

        public bool IsSyncing
        {
            // Syncing is inferred from the button being hidden; no separate flag is stored.
            get { return RefreshButton.Hidden; }
            set
            {
                RefreshButton.Hidden = value;
                Spinner.Hidden = !value;
                SyncStatus.Hidden = !value;
                // Resets the button to Normal so a leftover hover or pressed look does not
                // reappear when it is shown again.
                RefreshButton.ControlState = ControlState.Normal;

                NeedsDisplay = true;
            }
        }

        private class SyncButton : Button
        {
            public SyncButton() : base(false, false)
            {
                // Only Normal and MouseOver have painters; the fill is CharcoalLight normally and
                // Grey on hover.
                SetPainter(r => Draw(r, Colors.CharcoalLight), ControlState.Normal);
                SetPainter(r => Draw(r, Colors.Grey), ControlState.MouseOver);
            }

            private static void Draw(CGRect rect, NSColor color)
            {
                ViewElements.Shapes.DrawRectangle(rect, color, null);
                ViewElements.Icons.DrawIconWorkoutSync(Colors.White, new CGPoint(5, 4), 0.28F);
            }
        }
    }
}
