/*
 * A right-aligned row of five workout indicator icons. Each Show property hides or reveals one
 * icon, and the row closes up around hidden ones. A visibility change invalidates the intrinsic
 * width and lays the row out again at once, while Color is copied to all five icons. The visible
 * icons keep, from left to right, the order in which they were added as subviews.
 */
using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
    public class WorkoutIconsGroup : View
    {
        const float IconSize = 22f;
        /// <summary>
        /// The gap between neighbouring icons. IconSize plus Spacing gives the 37-point step used
        /// for the intrinsic width.
        /// </summary>
        const float Spacing = 15f;
        NSColor _color;

        // ReSharper disable once InconsistentNaming
        readonly WorkoutIcons _customIcon = new WorkoutIcons(WorkoutIcon.Custom)
        {
            ToolTip = "You created this workout"
        };

        readonly WorkoutIcons _videoIcon = new WorkoutIcons(WorkoutIcon.Video);
        readonly WorkoutIcons _teamIcon = new WorkoutIcons(WorkoutIcon.Team);
        readonly WorkoutIcons _instructionsIcon = new WorkoutIcons(WorkoutIcon.Instructions) { ToolTip = "Has Instructions" };
        readonly WorkoutIcons _notesIcon = new WorkoutIcons(WorkoutIcon.Notes);

        public WorkoutIconsGroup ()
        {
            // The order matters: Layout places subviews from the right edge in reverse order, so
            // the notes icon ends up rightmost and the instructions icon leftmost.
            foreach (var icon in new[]
            {
                _instructionsIcon, _teamIcon, _videoIcon, _customIcon, _notesIcon
            })
                AddSubview (icon);
        }

        /// <summary>
        /// One step per visible icon, minus the trailing gap. Three visible icons give 3 × 37 − 15
        /// = 96, which is three 22-point icons and two 15-point gaps.
        /// </summary>
        public override CGSize IntrinsicContentSize
            => new CGSize (Subviews.Count (x => !x.Hidden) * 37f - Spacing, IconSize);

        public NSColor Color
        {
            get => _color;
            set
            {
                _color = value;
                _customIcon.Color = _color;
                _videoIcon.Color = _color;
                _teamIcon.Color = _color;
                _instructionsIcon.Color = _color;
                _notesIcon.Color = _color;
            }
        }

        public override CGRect Frame
        {
            get => base.Frame;
            set
            {
                // An unchanged frame is ignored. A real change triggers an explicit Layout only
                // when AppDelegate.IsYosemite is set.
                if (Frame == value) return;
                base.Frame = value;
                if (AppDelegate.IsYosemite)
                    Layout ();
            }
        }

        public bool ShowCustom
        {
            get => !_customIcon.Hidden;
            set
            {
                _customIcon.Hidden = !value;
                // Invalidating first lets auto layout pick up the new width, and the direct Layout
                // call repositions the icons at once. The other Show setters follow the same
                // order.
                InvalidateIntrinsicContentSize ();
                Layout ();
            }
        }

        public bool ShowVideo
        {
            get => !_videoIcon.Hidden;
            set
            {
                _videoIcon.Hidden = !value;
                InvalidateIntrinsicContentSize ();
                Layout ();
            }
        }

        public bool ShowTeam
        {
            get => !_teamIcon.Hidden;
            set
            {
                _teamIcon.Hidden = !value;
                InvalidateIntrinsicContentSize ();
                Layout ();
            }
        }

        public bool ShowInstructions
        {
            get => !_instructionsIcon.Hidden;
            set
            {
                _instructionsIcon.Hidden = !value;
                InvalidateIntrinsicContentSize ();
                Layout ();
            }
        }

        public bool ShowNotes
        {
            get => !_notesIcon.Hidden;
            set
            {
                _notesIcon.Hidden = !value;
                InvalidateIntrinsicContentSize ();
                Layout ();
            }
        }

        public string VideoToolTip
        {
            get => _videoIcon.ToolTip;
            // A null value is stored as an empty string, so assigning null clears the tooltip. The
            // team and notes tooltips work the same way.
            set => _videoIcon.ToolTip = value ?? string.Empty;
        }

        public string TeamToolTip
        {
            get => _teamIcon.ToolTip;
            set => _teamIcon.ToolTip = value ?? string.Empty;
        }

        public string  NotesToolTip{
            get
            {
                return _notesIcon.ToolTip;
            }
            set
            {
                _notesIcon.ToolTip = value ?? string.Empty;
            }
        }

        public override void Layout ()
        {
            base.Layout ();
            // Walks the visible icons from last to first, starting at the right edge. With
            // Bounds.Right at 100, the last icon gets x 78, the next x 41 and the next x 4, each
            // 22 square at y 0.
            var offset = Bounds.Right;
            foreach (var icon in Subviews.Where (x => !x.Hidden).Reverse ())
            {
                offset -= IconSize;
                icon.Frame = new CGRect (offset, 0f, IconSize, IconSize);
                offset -= Spacing;
            }
        }
    }
}
