/*
 * Covers the main window's screen with a transparent, borderless, status-level window for ride
 * text and ride notifications. The constructor stacks a text view and a notification region over
 * the content view. It then installs the region in the shared registry under the ride notification
 * name, in place of any earlier one, and maps notification view models to controllers; closing the
 * window deregisters the region. The region turns mouse handling on only while it is showing a
 * notification.
 */
using AppKit;
using ReactiveUI;
using TinyIoC;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Interfaces;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Views;
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac
{
    public class TextOverlayWindow : NSWindow
    {
        #region Private Variables

        readonly NotificationRegion _region = new OverlayWindowNotificationRegion
        {
            View = { TranslatesAutoresizingMaskIntoConstraints = false },
        };
        readonly RideTextOverlay _textOverlay = new RideTextOverlay { TranslatesAutoresizingMaskIntoConstraints = false };

        #endregion

        public TextOverlayWindow()
        {
            IsOpaque = false;
            HasShadow = false;
            BackgroundColor = NSColor.Clear;
            StyleMask = NSWindowStyle.Borderless;
            IgnoresMouseEvents = true;
            Level = NSWindowLevel.Status;
            // Runs the setter, which also sizes the window to the screen before any subview is
            // added.
            Text = string.Empty;
            ContentView.AddSubview(_textOverlay);
            // Added second, so the region draws above the text where both fill the window.
            ContentView.AddSubview(_region.View);
            ContentView.AddConstraints(_textOverlay.SameAs(ContentView));
            ContentView.AddConstraints(_region.View.SameAs(ContentView));
            var registry = Accessor.Get<IRegionRegistry>();
            // An existing registration, such as one left by an earlier overlay, is removed first
            // so the name ends up pointing at this window's region.
            if (registry.Get(RegionNames.RideNotificationWindow) != null)
            {
                registry.Deregister(RegionNames.RideNotificationWindow);
            }

            registry.Register(RegionNames.RideNotificationWindow, _region);
            registry.Register<NoPowerViewModel, NotificationNoPowerViewController>(RegionNames.RideNotificationWindow, false, false);
            registry.Register<PromptViewModel, NotificationPromptViewController>(RegionNames.RideNotificationWindow, false, false);
            registry.Register<WorkoutDataLossWarningViewModel, NotificationWorkoutDataLossWarningViewController>(RegionNames.RideNotificationWindow, false, false);
            registry.Register<WorkoutEndViewModel, NotificationWorkoutEndViewController>(RegionNames.RideNotificationWindow, false, false);
            registry.Register<FtpRecommendationViewModel, NotificationThresholdsViewController>(RegionNames.RideNotificationWindow, false, false);
            registry.Register<FtpIsInvalidViewModel, NotificationFtpIsInvalidViewController>(RegionNames.RideNotificationWindow, false, false);
        }

        public string Text
        {
            get { return _textOverlay.Text.StringValue; }
            set
            {
                // The frame is reset on every assignment, so the overlay follows the main window's
                // current screen; null is stored as empty text.
                SetWindowFrame();
                _textOverlay.Text.StringValue = value ?? string.Empty;
            }
        }

        public void SetWindowFrame()
        {
            SetFrame(AppDelegate.MainWindowController.Window.Screen.Frame, true);
        }

        internal IAccessor Accessor => TinyIoCContainer.Current.Resolve<IAccessor>();

        public override void PerformClose(Foundation.NSObject sender)
        {
            var registry = Accessor.Get<IRegionRegistry>();
            if (registry.Get(RegionNames.RideNotificationWindow) != null)
            {
                registry.Deregister(RegionNames.RideNotificationWindow);
            }

            base.Close();
        }

        /// <summary>
        /// AppKit lets a borderless window become key only when this returns true, so this lets the
        /// overlay take keyboard focus.
        /// </summary>
        public override bool CanBecomeKeyWindow => true;
    }

    internal class OverlayWindowNotificationRegion : NotificationRegion
    {
        public override void Show(object item)
        {
            base.Show(item);
            View.Window.IgnoresMouseEvents = false;
        }

        public override void Remove(object item, System.Action<IViewController> onComplete = null)
        {
            // Mouse handling is turned off before the base removal starts, so clicks pass through
            // again as soon as a notification begins to go.
            View.Window.IgnoresMouseEvents = true;
            base.Remove(item, onComplete);
        }
    }

}
