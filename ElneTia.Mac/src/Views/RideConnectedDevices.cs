/*
 * Builds the AppKit views that make up a ride screen's control bar: a row of device icons, a "No
 * Devices Found" placeholder, a three-button ride-mode switch, video scale and volume controls,
 * and trainer mode controls. Most of these views add their children in the constructor and place
 * them with FluentLayouts constraints. Each view reports a fixed intrinsic height, and the icon
 * row also computes its width, so a parent can line them up in one bar. The button subclasses
 * register one painter per control state, and the base Button picks the drawing for its current
 * ControlState. Callers change what is visible through properties such as the Show…Icon flags and
 * IsVideo, which change an intrinsic size or a constraint constant instead of rebuilding views.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using Cirrious.FluentLayouts.Touch;
using ElneTia.Mac.ViewElements;
using ElneTia.Extensions;
using Colors = ElneTia.Mac.Colors;
using System.Reactive.Disposables;
using ElneTia.Client.Desktop.ViewModels;
using System;
using System.Reactive.Linq;
using Splat;
using System.Linq;
using ReactiveUI;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Paints up to six device icons in one row, and derives its width from how many flags are set.
    /// </summary>
    public class RideDeviceIconsView : PaintedView
    {
        /// <summary>
        /// Spacing and Width must add up to the 28-point shift used in Draw (18 + 10), or the
        /// measured width and the painted row no longer match.
        /// </summary>
        const int Spacing = 10;
        const int Width = 18;
        bool _showCadenceIcon;
        bool _showHeartRateIcon;
        bool _showPowerMeterIcon;
        bool _showSpeedCadenceIcon;
        bool _showSpeedSensorIcon;
        bool _showTrainerIcon;

        public RideDeviceIconsView()
        {
            // SetPainter hands Draw to the painted-view base, which calls it with the bounds to
            // paint.
            SetPainter(Draw);
        }

        public override CoreGraphics.CGSize IntrinsicContentSize
        {
            get
            {
                // Counts the enabled icons. Only the total matters here, not the order.
                var i = 0;
                if (ShowCadenceIcon) i++;
                if (ShowHeartRateIcon) i++;
                if (ShowPowerMeterIcon) i++;
                if (ShowSpeedCadenceIcon) i++;
                if (ShowSpeedSensorIcon) i++;
                if (ShowTrainerIcon) i++;

                // The width is n icons plus n-1 gaps, so three icons give 3*18 + 2*10 = 74. With
                // no flag set, the formula gives 0*18 + (-1)*10 = -10, which Math.Max clamps to 0.
                // The height is always 18.
                return new CGSize(Math.Max(0, i * Width + (i - 1) * Spacing), 18);
            }
        }

        public bool ShowCadenceIcon
        {
            get { return _showCadenceIcon; }
            set
            {
                // Only a real change invalidates the intrinsic size, so setting the same value
                // again causes no relayout. The other Show…Icon setters follow the same pattern.
                if (_showCadenceIcon != value)
                {
                    _showCadenceIcon = value;
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        public bool ShowHeartRateIcon
        {
            get { return _showHeartRateIcon; }
            set
            {
                if (_showHeartRateIcon != value)
                {
                    _showHeartRateIcon = value;
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        public bool ShowPowerMeterIcon
        {
            get { return _showPowerMeterIcon; }
            set
            {
                if (_showPowerMeterIcon != value)
                {
                    _showPowerMeterIcon = value;
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        public bool ShowSpeedCadenceIcon
        {
            get { return _showSpeedCadenceIcon; }
            set
            {
                if (_showSpeedCadenceIcon != value)
                {
                    _showSpeedCadenceIcon = value;
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        public bool ShowSpeedSensorIcon
        {
            get { return _showSpeedSensorIcon; }
            set
            {
                if (_showSpeedSensorIcon != value)
                {
                    _showSpeedSensorIcon = value;
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        public bool ShowTrainerIcon
        {
            get { return _showTrainerIcon; }
            set
            {
                if (_showTrainerIcon != value)
                {
                    _showTrainerIcon = value;
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        private void Draw(CGRect bounds)
        {
            // Draw takes the current graphics context, so it has to run inside a drawing pass.
            var context = UIGraphics.GetCurrentContext();

            // Saving the state lets RestoreState undo every translation below, so the context is
            // not left shifted for later drawing.
            context.SaveState();
            context.TranslateCTM(bounds.Location.X, bounds.Location.Y);

            // Icons are drawn in a fixed order: trainer, cadence, heart rate, power meter,
            // speed/cadence, speed. Each is drawn at scale 0.35 and then the origin moves 28
            // points right, so a disabled icon leaves no gap.
            if (ShowTrainerIcon)
            {
                Icons.DrawElectronicTrainerIcon(0.35f);
                context.TranslateCTM(28, 0);
            }

            if (ShowCadenceIcon)
            {
                Icons.DrawCadenceSensorIcon(0.35f);
                context.TranslateCTM(28, 0);
            }

            if (ShowHeartRateIcon)
            {
                Icons.DrawHeartRateMonitorIcon(0.35f);
                context.TranslateCTM(28, 0);
            }

            if (ShowPowerMeterIcon)
            {
                Icons.DrawPowerMeterIcon(0.35f);
                context.TranslateCTM(28, 0);
            }

            if (ShowSpeedCadenceIcon)
            {
                Icons.DrawSpeedCadenceSensorIcon(0.35f);
                context.TranslateCTM(28, 0);
            }

            if (ShowSpeedSensorIcon)
            {
                Icons.DrawSpeedSensorIcon(0.35f);
                context.TranslateCTM(28, 0);
            }

            context.RestoreState();
        }
    }

    /// <summary>
    /// Placeholder that shows an error icon beside the text "No Devices Found".
    /// </summary>
    public class RideDeviceEmptyView : View
    {
        public RideDeviceEmptyView()
        {
            // The icon is painted at scale 0.8 into a view created with a 15x15 size.
            var icon = new PaintedView(_ =>
                Icons.DrawRideDeviceErrorIcon(0.8f),
            new CGSize(15, 15))
            { TranslatesAutoresizingMaskIntoConstraints = false };

            var textBlock = new TextBlock { FontSize = 12f, StringValue = "No Devices Found", TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(icon);
            AddSubview(textBlock);

            // The icon fixes the left edge and, through its top and bottom, the height of this
            // view. The text sits 7 points to its right, defines the right edge and is aligned on
            // the bottom.
            this.AddConstraints(
                icon.WithSameLeft(this),
                icon.WithSameTop(this),
                icon.WithSameBottom(this)
            );

            this.AddConstraints(
                textBlock.ToRightOf(icon, 7),
                textBlock.WithSameRight(this),
                textBlock.WithSameBottom(this)
            );
        }
    }

    /// <summary>
    /// Row of Window, Minimal and Video buttons placed left to right, in which the Video slot can
    /// shrink to zero width.
    /// </summary>
    public class RideModeControls : View
    {
        public Button WindowModeButton { get; } = new ModeButton
        {
            Title = "Window",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public Button MinimalModeButton { get; } = new ModeButton
        {
            Title = "Minimal",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public Button VideoModeButton { get; } = new ModeButton
        {
            Title = "Video",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// Width of each of the first two buttons, and the width the Video button gets when IsVideo
        /// is set to true.
        /// </summary>
        const float ButtonWidth = 70f;
        /// <summary>
        /// Width constraint of the Video button. It is kept so that IsVideo can switch its constant
        /// between 0 and ButtonWidth.
        /// </summary>
        readonly NSLayoutConstraint _videoConstraint;

        public RideModeControls()
        {
            AddSubview(WindowModeButton);
            AddSubview(MinimalModeButton);
            AddSubview(VideoModeButton);

            this.AddConstraints(
                WindowModeButton.WithSameLeft(this),
                WindowModeButton.WithSameTop(this),
                WindowModeButton.WithSameBottom(this),
                WindowModeButton.Width().EqualTo(ButtonWidth)
            );

            this.AddConstraints(
                MinimalModeButton.ToRightOf(WindowModeButton),
                MinimalModeButton.WithSameTop(this),
                MinimalModeButton.WithSameBottom(this),
                MinimalModeButton.Width().EqualTo(ButtonWidth)
            );

            // The Video button is pinned to the right edge, so the container's width follows the
            // Video button's width constraint.
            this.AddConstraints(
                VideoModeButton.ToRightOf(MinimalModeButton),
                VideoModeButton.WithSameTop(this),
                VideoModeButton.WithSameRight(this),
                VideoModeButton.WithSameBottom(this)
            );

            // Width().EqualTo yields a single layout constraint, which Single() extracts. It
            // starts at 0, so the Video button takes no width until IsVideo is set.
            AddConstraint(_videoConstraint = VideoModeButton.Width().EqualTo(0).ToLayoutConstraints().Single());
        }

        public RideModeControls(IntPtr ptr) : base(ptr)
        {
        }

        /// <summary>
        /// There is no intrinsic width, and the height is fixed at 26.
        /// </summary>
        public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, 26);

        public bool IsVideo
        {
            // Hiding the button and setting its width change together, so a hidden button does not
            // keep its 70-point slot. The getter reads only Hidden.
            set
            {
                VideoModeButton.Hidden = !value;
                _videoConstraint.Constant = value ? ButtonWidth : 0;
            }
            get { return !VideoModeButton.Hidden; }
        }

        /// <summary>
        /// Flat painted button whose background and title colour depend on its control state.
        /// </summary>
        private class ModeButton : Button
        {
            public ModeButton()
                : base(false, false)
            {

                // Registers one painter per state, and the base Button draws the one that matches
                // its ControlState.
                SetPainter(
                r => Draw(r, ControlState.Normal), ControlState.Normal);

                SetPainter(
                r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);

                SetPainter(
                r => Draw(r,ControlState.Selected), ControlState.Selected);
            }

            public ModeButton(IntPtr ptr) : base(ptr)
            {

            }

            void Draw(CGRect bounds, ControlState state)
            {
                var context = UIGraphics.GetCurrentContext();

                // The background is black when selected, grey on mouse-over and charcoal-light
                // otherwise, filled as a rounded rect with radius 1.
                if (state == ControlState.Selected)
                    Colors.Black.SetFill();
                else if (state == ControlState.MouseOver)
                    Colors.Grey.SetFill();
                else
                    Colors.CharcoalLight.SetFill();

                UIBezierPath.FromRoundedRect(bounds, 1).Fill();

                // The title area starts 2 points below the top, which moves the text down. For a
                // height of 26 this area is 24 tall.
                var fontRect = new CGRect(0, 2, bounds.Width, bounds.Height - 2);

                // This fill colour matches textColor. The DrawString call below takes only a font,
                // a wrapping mode and an alignment.
                if (state == ControlState.Selected)
                    Colors.Grey.SetFill();
                else
                    Colors.White.SetFill();

                var textColor = state == ControlState.Selected ? Colors.Grey : Colors.White;

                // These attributes are used only to measure the title's height below.
                var textAttributes = new UIStringAttributes
                {
                    Font = UIFont.FromName("SFUIDisplay-Medium", 12),
                    ForegroundColor = textColor,
                    ParagraphStyle = new NSMutableParagraphStyle
                    {
                        Alignment = UITextAlignment.Center
                    }
                };

                //vertically center the title
                var fontHeight = new NSString(Title ?? "").GetBoundingRect(
                    new CGSize(fontRect.Width, nfloat.MaxValue),
                    NSStringDrawingOptions.UsesLineFragmentOrigin, textAttributes).Height;

                // The clip keeps a title taller than fontRect from spilling out, and restoring the
                // saved state removes the clip afterwards.
                context.SaveState();
                context.ClipToRect(fontRect);
                // The title rect is centred vertically in fontRect: with a height of 26 and a
                // measured text height of 14, y = 2 + (24 - 14) / 2 = 7. A null Title is drawn as
                // an empty string.
                new NSString(Title ?? "").DrawString(
                    new CGRect(fontRect.GetMinX(), fontRect.GetMinY() + (fontRect.Height - fontHeight) / 2, fontRect.Width, fontHeight),
                    UIFont.FromName("SFUIDisplay-Medium", 12),
                    UILineBreakMode.WordWrap,
                    UITextAlignment.Center);
                context.RestoreState();
            }
        }
    }

    /// <summary>
    /// Two 40-point scale buttons side by side, then a 32-point volume control 20 points to their
    /// right at the trailing edge.
    /// </summary>
    public class VideoPlayerControls : View
    {
        public Button NormalModeButton { get; } = new ModeButton(ModeButton.VideoModeTypes.Normal) { TranslatesAutoresizingMaskIntoConstraints = false };
        public Button StretchModeButton { get; } = new ModeButton(ModeButton.VideoModeTypes.Stretch) { TranslatesAutoresizingMaskIntoConstraints = false };
        public VideoVolumeControl VolumeControl { get; } = new VideoVolumeControl { TranslatesAutoresizingMaskIntoConstraints = false };

        public VideoPlayerControls()
        {
            AddSubview(NormalModeButton);
            AddSubview(StretchModeButton);
            AddSubview(VolumeControl);

            this.AddConstraints(

                NormalModeButton.WithSameLeft(this),
                NormalModeButton.WithSameTop(this),
                NormalModeButton.WithSameBottom(this),
                NormalModeButton.Width().EqualTo(40f)
            );

            // StretchModeButton copies NormalModeButton's width, so changing the 40 above resizes
            // both buttons.
            this.AddConstraints(
                StretchModeButton.ToRightOf(NormalModeButton),
                StretchModeButton.WithSameTop(this),
                StretchModeButton.WithSameBottom(this),
                StretchModeButton.WithSameWidth(NormalModeButton)
            );

            this.AddConstraints(
                VolumeControl.ToRightOf(StretchModeButton, 20),
                VolumeControl.WithSameTop(this),
                VolumeControl.WithSameRight(this),
                VolumeControl.WithSameBottom(this),
                VolumeControl.Width().EqualTo(32f)
            );
        }

        class ModeButton : Button
        {
            /// <summary>
            /// The type fixed here decides which scale icon Draw paints.
            /// </summary>
            public ModeButton(VideoModeTypes type) : base(false, false)
            {
                _type = type;

                // The painters ignore their rect argument, because Draw fills this.Bounds instead.
                SetPainter(
                _ => Draw(ControlState.Normal), ControlState.Normal);

                SetPainter(
                    _ => Draw(ControlState.MouseOver), ControlState.MouseOver);

                SetPainter(
                    _ => Draw(ControlState.Selected), ControlState.Selected);
            }

            public   ModeButton(IntPtr ptr) : base(ptr)
            {
            }

            private readonly VideoModeTypes _type;

            public enum VideoModeTypes
            {
                Normal,
                Stretch
            }

            private void Draw(ControlState state)
            {
   
                if (state == ControlState.Selected)
                    Colors.Black.SetFill();
                else if (state == ControlState.MouseOver)
                    Colors.Grey.SetFill();
                else 
                    Colors.CharcoalLight.SetFill();
                
                UIBezierPath.FromRoundedRect(this.Bounds, 1).Fill();
                
                // The icon is drawn in GreyLight at scale 0.8 in every state, and only the
                // background changes with state. Normal is drawn at offset (12,4) and Stretch at
                // (6,3).
                if (_type == VideoModeTypes.Normal)
                    Icons.DrawVideoNormalScale(Colors.GreyLight, new CGPoint(12, 4), 0.8f);
                else
                    Icons.DrawVideoStretchScale(Colors.GreyLight, new CGPoint(6, 3), 0.8f);
            }
        }

        /// <summary>
        /// The height is 22, with no intrinsic width.
        /// </summary>
        public override CoreGraphics.CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, 22);
    }

    /// <summary>
    /// A mode select list 120 points wide, followed by two slider controls placed 10 points to its
    /// right.
    /// </summary>
    public class TrainerModeControls : View
    {
        public SelectList ModeSelectList {get;} = new SelectList(true) { BackgroundColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };
        /// <summary>
        /// The resistance slider spans 0 to 100 with a "%" unit. The level slider below spans 0 to
        /// 10 with no unit.
        /// </summary>
        public TrainerSliderControl ResistanceControl { get; } = new TrainerSliderControl(0, 100, "%") { TranslatesAutoresizingMaskIntoConstraints = false };
        public TrainerSliderControl StandardLevelControl { get; } = new TrainerSliderControl(0, 10, null) { TranslatesAutoresizingMaskIntoConstraints = false };

        public TrainerModeControls()
        {
            AddSubview(ModeSelectList);
            AddSubview(ResistanceControl);
            AddSubview(StandardLevelControl);

            this.AddConstraints(
                ModeSelectList.WithSameLeft(this),
                ModeSelectList.WithSameTop(this),
                ModeSelectList.WithSameBottom(this),
                ModeSelectList.Width().EqualTo(120f)
            );

            this.AddConstraints(
                ResistanceControl.ToRightOf(ModeSelectList, 10),
                ResistanceControl.WithSameTop(this),
                ResistanceControl.WithSameRight(this),
                ResistanceControl.WithSameBottom(this),
                ResistanceControl.Width().EqualTo(50)
            );

            // Both sliders get the same constraints, so they share one 50-point slot at the right
            // edge. Nothing in this class hides either one.
            this.AddConstraints(
                StandardLevelControl.ToRightOf(ModeSelectList, 10),
                StandardLevelControl.WithSameTop(this),
                StandardLevelControl.WithSameRight(this),
                StandardLevelControl.WithSameBottom(this),
                StandardLevelControl.Width().EqualTo(50)
            );
        }

        /// <summary>
        /// The height is 26, with no intrinsic width.
        /// </summary>
        public override CoreGraphics.CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, 26);
    }
}
