/*
 * Draws a grid card for a team group, showing its name, description, workout count, a fixed
 * "WORKOUTS" label and a lock icon for private groups. The constructor builds the subviews and
 * their Auto Layout constraints once, and OnViewModelChanged copies view-model values into them.
 * The card background is shrunk by Margin in width and height, which leaves a gap between
 * neighbouring cells. The tracking area covers the same rectangle, so enter and exit events switch
 * the hover colour only over the painted card; a click resets it.
 */
using ElneTia.Client.Desktop.ViewModels;
using AppKit;
using Foundation;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using UIBezierPath = ElneTia.Mac.PaintCode.Base.UIBezierPath;

namespace ElneTia.Mac.ViewElements
{
    public class TeamGroupCell : View <TeamGroupItemViewModel>
    {
        /// <summary>
        /// Serves both as the unpainted gap around the card and as the inset of the text inside it.
        /// </summary>
        private const float Margin = 22;
        private const float Padding = 22;
        
        private readonly TeamCollectionViewItem _collectionViewItem;
        /// <summary>
        /// Selects the background colour in DrawRect. It is set by MouseEntered and cleared by
        /// MouseExited and MouseDown.
        /// </summary>
        private ControlState _controlState = ControlState.Normal;
        private readonly TextBlock _name = new TextBlock { FontSize = 20, TextColor = Colors.GreyLight, TranslatesAutoresizingMaskIntoConstraints = false };
        private readonly TextBlock _description = new TextBlock { FontSize = 13, LineBreakMode = NSLineBreakMode.ByWordWrapping, TextColor = Colors.Grey,  TranslatesAutoresizingMaskIntoConstraints = false };
        private readonly TextBlock _count = new TextBlock { FontSize = 18, TextColor = Colors.GreyLight, TranslatesAutoresizingMaskIntoConstraints = false };
        private readonly View _privateIcon = new PaintedView(p => Icons.DrawLock(p, null, true), new CGSize(16, 16)) { TranslatesAutoresizingMaskIntoConstraints = false };
        
        public TeamGroupCell(TeamCollectionViewItem collectionViewItem)
        {
            _collectionViewItem = collectionViewItem;
            
            // A low horizontal compression resistance (50) lets the description shrink before the
            // other constraints give way.
            _description.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
            {
               	_description.PreferredMaxLayoutWidth = 300;
            }

            var workouts = new TextBlock { FontSize = 13, StringValue = "WORKOUTS", TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false };
            
            AddSubview(_name);
            AddSubview(_description);
            AddSubview(_count);
            AddSubview(workouts);
            AddSubview(_privateIcon);
            
            // The name sits Margin in from the left and top, its right edge stays at least Margin
            // from the right, and its height is fixed at 29.
            this.AddConstraints(
                _name.AtLeftOf(this, Margin),
                _name.AtTopOf(this, Margin),
                _name.Right().LessThanOrEqualTo().RightOf(this).Minus(Margin),
                _name.Height().EqualTo(29));
            
            // The bottom block is built upward: "WORKOUTS" sits 2 * Margin (44) above the bottom
            // edge, and the count sits directly above it.
            this.AddConstraints(
                workouts.WithSameLeft(_name),
                workouts.WithSameRight(_name),
                workouts.AtBottomOf(this, 2 * Margin),
                workouts.Height().EqualTo(23));
            
            this.AddConstraints(
                _count.WithSameLeft(_name),
                _count.WithSameRight(_name),
                _count.Above(workouts),
                _count.Height().EqualTo(23));

            // The description hangs 2 below the name and may grow down only to the count's top,
            // which leaves room for wrapped lines.
            this.AddConstraints(
                _description.WithSameLeft(_name),
                _description.Below(_name, 2),
                _description.AtRightOf(this, 2 * Margin),
                _description.Bottom().LessThanOrEqualTo().TopOf(_count));

            // The lock icon is 36 in from the right and Padding - 8 = 14 from the top.
            this.AddConstraints(
                _privateIcon.AtRightOf(this, 36),
                _privateIcon.AtTopOf(this, Padding - 8));
        }

        protected override void OnViewModelChanged()
        {
            // A null view model leaves the previously shown values in place.
            if (ViewModel == null)
            {
                return;
            }
            
            _name.StringValue = ViewModel.Name;
            _description.StringValue = ViewModel.Description;
            _count.StringValue = ViewModel.WorkoutCount.ToString();
            _privateIcon.Hidden = !ViewModel.IsPrivate;
        }
        
        public override void UpdateTrackingAreas()
        {
            // A null result from TrackingAreas() counts as empty. Old areas are removed so that
            // repeated calls never stack duplicates.
            foreach(var area in TrackingAreas() ?? new NSTrackingArea[0])
            {
                RemoveTrackingArea(area);
            }
            
            // ActiveAlways keeps hover events coming even when the window is not key.
            AddTrackingArea(new NSTrackingArea(new CGRect(0, 0, Bounds.Width - Margin, Bounds.Height - Margin), NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.ActiveAlways, this, null));
            
            base.UpdateTrackingAreas();
        }

        public override void Layout()
        {
            base.Layout();
            // Layout can change Bounds, so the tracking area is rebuilt after every layout pass to
            // match the new card size.
            UpdateTrackingAreas();
        }
        
        public override void DrawRect (CGRect dirtyRect)
        {
            var bounds = Bounds;
            var color = _controlState == ControlState.MouseOver ? Colors.GridItemBackgroundHover : Colors.GridItemBackground;
            color.SetFill();
            
            // For example, a 300×200 cell paints a 278×178 rectangle from the origin.
            UIBezierPath path = UIBezierPath.FromRect(new CGRect(0, 0, bounds.Width - Margin, bounds.Height - Margin));
            path.Fill();
        }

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

        public override void MouseDown(NSEvent theEvent)
        {
            base.MouseDown(theEvent);

            // The hover highlight is cleared on click even though the pointer is still inside. It
            // returns only after the pointer leaves and enters again.
            _controlState = ControlState.Normal;
            NeedsDisplay = true;
        }
    }
}
