/*
 * Draws a grid card for a video group with a logo, description, workout count and a "WORKOUTS"
 * label, and highlights it while the pointer is over the card. The constructor lays out the
 * subviews once, and OnViewModelChanged fills them from the view model. The background and the
 * tracking area share one rectangle shrunk by Margin (24) in width and height, so only the painted
 * card reacts to hover.
 */
using ElneTia.Client.Desktop.ViewModels;
using AppKit;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using CoreGraphics;
using UIBezierPath = ElneTia.Mac.PaintCode.Base.UIBezierPath;

namespace ElneTia.Mac.ViewElements
{
    public class VideoGroupCell : View<VideoGroupItemViewModel>
    {
        private const float Margin = 24f;
        private const float Padding = 24f;

        private readonly VideoCollectionViewItem _collectionViewItem;
        private ControlState _controlState = ControlState.Normal;
        private readonly NSImageView _image = new NSImageView { ImageAlignment = NSImageAlignment.Left, TranslatesAutoresizingMaskIntoConstraints = false };
        private readonly TextBlock _count = new TextBlock { FontSize = 18, TextColor = Colors.GreyLight,  TranslatesAutoresizingMaskIntoConstraints = false };
        private readonly TextBlock _description = new TextBlock { FontSize = 13, TextColor = Colors.Grey,  TranslatesAutoresizingMaskIntoConstraints = false };
        
        public VideoGroupCell(VideoCollectionViewItem collectionViewItem)
        {
            _collectionViewItem = collectionViewItem;
            
            // Low compression resistance lets the description narrow before other constraints
            // break.
            _description.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
            {
               	_description.PreferredMaxLayoutWidth = 285;
            }

            var workouts = new TextBlock { FontSize = 13, StringValue = "WORKOUTS", TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };
            
            AddSubview(_image);
            AddSubview(_description);
            AddSubview(_count);
            AddSubview(workouts);

            // The logo is 24 in from the left and top, stays 48 from the right, and is 40 tall.
            // Its left alignment keeps narrow logos flush left.
            this.AddConstraints(
                _image.AtLeftOf(this, Margin),
                _image.AtTopOf(this, Padding),
                _image.AtRightOf(this, 2 * Padding),
                _image.Height().EqualTo(40));

            this.AddConstraints(
                _description.WithSameLeft(_image),
                _description.Below(_image, 8),
                _description.AtRightOf(this, 2 * Margin));

            // The label and count have no height or right constraints, so their content sizes
            // them. "WORKOUTS" sits 48 above the bottom, and the count sits right above it.
            this.AddConstraints(
                workouts.WithSameLeft(_image),
                workouts.AtBottomOf(this, 2 *  Margin));
            
            this.AddConstraints(
                _count.WithSameLeft(_image),
                _count.Above(workouts));
        }        

        protected override void OnViewModelChanged()
        {
            // A null view model keeps whatever was shown before.
            if (ViewModel == null)
            {
                return;
            }

            if (ViewModel.Logo != null)
            {
                // A logo that is not an NSImage also ends up as a null image.
                _image.Image = ViewModel.Logo as NSImage;
            }
            else
            {
                _image.Image = null;
            }
            _description.StringValue = ViewModel.Description;
            _count.StringValue = ViewModel.WorkoutCount.ToString();
        }
        
        public override void UpdateTrackingAreas()
        {
            // A null TrackingAreas() result is treated as empty, and old areas are dropped so that
            // layouts do not pile them up.
            foreach(var area in TrackingAreas() ?? new NSTrackingArea[0])
            {
                RemoveTrackingArea(area);
            }
            
            AddTrackingArea(new NSTrackingArea(new CGRect(0, 0, Bounds.Width - Margin, Bounds.Height - Margin), NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.ActiveAlways, this, null));
            
            base.UpdateTrackingAreas();
        }

        public override void Layout()
        {
            base.Layout();
            // The tracking area is rebuilt after each layout so it follows the current Bounds.
            UpdateTrackingAreas();
        }
        
        public override void DrawRect (CGRect dirtyRect)
        {
            var bounds = Bounds;
            var color = _controlState == ControlState.MouseOver ? Colors.GridItemBackgroundHover : Colors.GridItemBackground;
            color.SetFill();

            // For example, a 300×200 cell paints a 276×176 rectangle.
            UIBezierPath path = UIBezierPath.FromRect(new CGRect(0, 0, bounds.Width - Margin, bounds.Height - Margin));
            path.Fill();
        }

        /// <summary>
        /// Only entering and leaving change the hover state. A click does not reset it, so the
        /// highlight stays until the pointer leaves.
        /// </summary>
        public override void MouseEntered(NSEvent theEvent)
        {
            _controlState = ControlState.MouseOver;
            NeedsDisplay = true;
        }

        public override void MouseExited(NSEvent theEvent)
        {
            _controlState = ControlState.Normal;
            NeedsDisplay = true;
        }
    }
}
