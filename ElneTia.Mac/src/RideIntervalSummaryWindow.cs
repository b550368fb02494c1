/*
 * Shows the ride interval summary in a clear, borderless, status-level window that lets mouse
 * clicks pass through. The window takes the main window's left edge and width. The 103-point
 * summary view is pinned by its top to the content view's bottom, and Show and Hide slide it in
 * and out by animating that one constraint.
 */
using AppKit;
using System.Linq;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac
{
    public class RideIntervalSummaryWindow : NSWindow
    {
        #region Private Variables

        public RideIntervalSummaryViewController Controller { get; } = new RideIntervalSummaryViewController { View = { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false } };

        readonly NSLayoutConstraint _constraint;

        #endregion

        public RideIntervalSummaryWindow()
        {
            IsOpaque = false;
            HasShadow = false;
            BackgroundColor = NSColor.Clear;
            StyleMask = NSWindowStyle.Borderless;
            IgnoresMouseEvents = true;
            Level = NSWindowLevel.Status;

            var view = Controller.View;

            ContentView.AddSubview(view);
            ContentView.AddConstraints(
                view.WithSameLeft(ContentView),
                view.WithSameRight(ContentView),
                view.Height().EqualTo(103));

            // A constant of 0 leaves the view's top at the bottom edge, out of sight; Show sets
            // -103 to lift the view by its full height into view.
            ContentView.AddConstraint(_constraint = view.Top().EqualTo(0).BottomOf(ContentView).ToLayoutConstraints().Single());

            SetWindowFrame();
        }

        public void SetWindowFrame()
        {
            var mainWindowFrame = AppDelegate.MainWindowController.Window.Frame;
            SetFrame(new CoreGraphics.CGRect(mainWindowFrame.Left, mainWindowFrame.Bottom, mainWindowFrame.Width, Views.RideIntervalSummaryView.DefaultHeight), true);
        }

        public override void PerformClose(Foundation.NSObject sender)
        {
            Close();
        }

        public void Hide()
        {
            ContentView.RunDisposableAnimation(
            context =>
            {
                context.Duration = 0.25;
                ((NSLayoutConstraint)_constraint.Animator).Constant = 0;
            },
            () =>
            {
                // Runs after the slide-out ends, so the view stays visible while it moves away.
                Controller.View.Hidden = true;
            });
        }

        public void Show()
        {
            // The controller is refreshed and the view unhidden before animating, so current
            // content is visible as it slides in.
            Controller.Refresh();
            Controller.View.Hidden = false;
            ContentView.RunDisposableAnimation(context =>
            {
                context.Duration = 0.25;
                ((NSLayoutConstraint)_constraint.Animator).Constant = -103;
            }, null);
        }
    }

}
