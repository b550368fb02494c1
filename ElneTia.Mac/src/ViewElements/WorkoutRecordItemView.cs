/*
 * Draws a workout record card by hand in DrawRect. The card has a hover-dependent background, a
 * thumbnail loaded in the background, a right-aligned date, a truncated title, a row of metric
 * columns laid out left to right, an extra distance and speed section for outside rides, a divider
 * line, a strip of feature icons and a race priority marker. Only the Image and MouseOver setters
 * request a redraw. Mouse tracking areas are built from VisibleRects, and the enter and exit
 * events they deliver toggle MouseOver.
 */
using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Model.Enums;
using static ElneTia.Shared.Services.Services;

namespace ElneTia.Mac.ViewElements
{
    public class WorkoutRecordItemView : View, IHoverable
    {
        #region Instance Fields

        /// <summary>
        /// Holds the bitmap loaded for _image; while it is null, DrawRect draws no thumbnail and
        /// leaves only the black box.
        /// </summary>
        private NSImage _theImage;
        private IFileId _image;
        private CGRect[] _visibleRects;
        private bool _mouseOver;

        #endregion


        public WorkoutRecordItemView()
        {
            // The view redraws only when NeedsDisplay is set, so any change to drawn state must
            // set it, as Image and MouseOver do.
            LayerContentsRedrawPolicy = NSViewLayerContentsRedrawPolicy.OnSetNeedsDisplay;
            // Creates tracking areas from the fallback single empty rectangle; they are created
            // again whenever VisibleRects is assigned.
            this.CreateTrackingAreas(VisibleRects);
        }

        public string WorkoutName { get; private set; }
        public string Duration { get; private set; }
        public string Tss { get; private set; }
        public string Np { get; private set; }
        public string Kj { get; private set; }
        public string PrescribedTss { get; private set; }
        public string PrescribedKj { get; private set; }
        public string Power { get; private set; }
        public string Ftp { get; private set; }
        public string IntensityFactor { get; private set; }
        public string PrescribedIntensityFactor { get; private set; }
        public string RideCount { get; private set; }
        public DateTime RideDate { get; private set; }

        public bool HasNotes { get; private set; }
        public bool HasPrescribedValues { get; private set; }

        public Func<bool> IsMetricFunc { get; set; }
        /// <summary>
        /// With no callback set, units are metric; the callback is evaluated on every read, so a
        /// changed preference shows on the next redraw.
        /// </summary>
        public bool IsMetric => IsMetricFunc?.Invoke() ?? true;

        public bool IsOutside { get; set; }

        public double? AverageSpeed { get; private set; }
        public double? Distance { get; private set; }

        public bool ShowCustom { get; set; }
        public bool ShowVideo { get; set; }
        public bool ShowTeam { get; set; }
        public bool ShowInstructions { get; set; }
        public bool ShowNotes { get; set; }

        public RacePriority RacePriority { get; set; }

        public IFileId Image
        {
            get { return _image; }
            set
            {
                // Clears the old bitmap right away so a stale thumbnail is not painted while the
                // new one loads.
                if (_image == value) { return; }
                _image = value;
                _theImage = null;
                NeedsDisplay = true;
                value.LoadWorkoutImage(image =>
                {
                    // A slower load for an earlier value can finish after Image has changed again;
                    // this check drops that result so it cannot replace the newer image.
                    if (_image != value) { return; }
                    _theImage = image;
                    NeedsDisplay = true;
                }, 20);
            }
        }

        public CGRect[] VisibleRects
        {
            // Never returns null: when no rectangles were set, one empty rectangle is returned.
            get { return _visibleRects ?? new[] {CGRect.Empty}; }
            set
            {
                _visibleRects = value;
                this.CreateTrackingAreas(VisibleRects);
                // Asks AppKit to refresh tracking after the new areas are created.
                UpdateTrackingAreas();
            }
        }

        public bool MouseOver
        {
            get { return _mouseOver; }
            set
            {
                if (_mouseOver == value) { return; }
                _mouseOver = value;

                //Mark the frame to be repainted, so it gets drawn again
                SetNeedsDisplayInRect(Bounds);
                NeedsDisplay = true;
            }
        }

        #region NSView Methods

        /// <summary>
        /// Each handler only flips MouseOver, whose setter schedules the repaint with the hover
        /// colour.
        /// </summary>
        public override void MouseEntered(NSEvent theEvent)
        {
            MouseOver = true;
        }

        public override void MouseExited(NSEvent theEvent)
        {
            MouseOver = false;
        }

        public override void DrawRect(CGRect dirtyRect)
        {
            base.DrawRect(dirtyRect);

            // Points the UIGraphics helper at AppKit's current Core Graphics context so every
            // drawing helper below draws into this view; without a context nothing is drawn.
            UIGraphics.Context = NSGraphicsContext.CurrentContext.CGContext;
            if (UIGraphics.GetCurrentContext() == null) { return; }

            var bounds = Bounds;
            // Order matters: Paint fills the background and a black thumbnail box, the image then
            // covers that box at the same 1.5:1 size (height 100 gives 150 by 100), and the race
            // marker is drawn last so it lies on top.
            Paint(bounds);
            _theImage?.Draw(new CGRect(0, 0, bounds.Height*1.5, bounds.Height), CGRect.Empty, NSCompositingOperation.SourceOver, 1, true, null);

            DrawRacePriority(bounds);
        }

        #endregion

        #region Private Methods

        private void DrawRacePriority(CoreGraphics.CGRect frame)
        {
            if (RacePriority == RacePriority.None) { return; }

            // Draws a 2-point red line from the frame origin across its full width, then the
            // priority's enum name 8 points to the right of the origin.
            Shapes.DrawHorizontalLine(frame.Location, Colors.BrandRed, frame.Width, 2);
            new NSAttributedString(RacePriority.ToString("g"), new NSStringAttributes
            {
                Font = UIFont.FromName("SFUIDisplay-Bold", 24),
                ForegroundColor = Colors.BrandRed
            }).DrawAtPoint(frame.Location.AddX(8));
        }

        private void Paint(CGRect frame)
        {
            //Fill Background
            (MouseOver ? Colors.GridItemBackgroundHover: Colors.GridItemBackground).SetFill();
            UIBezierPath.FromRect(frame).Fill();

            //Fill Thumbnail Background
            Colors.Black.SetFill();
            var shadowFrame = new CGRect(0, 0, frame.Height * 1.5, frame.Height);
            UIBezierPath.FromRect(shadowFrame).Fill();

            //Date Frame
            var dateTextFrame = new CGRect(shadowFrame.Width + 20, frame.Height / 2 / 2 - 18, frame.Width - shadowFrame.Width - 40, frame.Height / 2);
            var dateStringAttributes = new NSStringAttributes
            {
                Font = UIFont.FromName("SFUIDisplay-Regular", 13),
                ForegroundColor = Colors.Grey
            };
            var dateStringParagraph = new NSMutableParagraphStyle();
            dateStringParagraph.Alignment = NSTextAlignment.Right;
            dateStringAttributes.ParagraphStyle = dateStringParagraph;
            // The escaped backslash makes the t literal, so the word "at" appears between the date
            // and the time.
            var dateString = new NSAttributedString(RideDate.ToString("dddd, MMM dd, yyyy a\\t h:mm tt"), dateStringAttributes);
            // Right-aligns by measuring: with width 380 and a 150-wide date, the text starts at
            // 200 + 380 - 20 - 150 = 410, and the title gets 410 - 200 - 20 = 190 points, so a
            // longer date leaves less room for the title.
            var dateStringPoint = dateTextFrame.Location.AddX(dateTextFrame.Width - 20 - dateString.Size.Width);
            dateString.DrawAtPoint(dateStringPoint);
            var titleFrame = new CGRect(
                dateTextFrame.Left,
                dateTextFrame.Top,
                dateStringPoint.X - dateTextFrame.Left - 20,
                40);

            //Title Text
            var titleStringAttributes = new NSStringAttributes
            {
                Font = UIFont.FromName("SFUIDisplay-Bold", 24),
                ForegroundColor = Colors.White
            };
            var titleStringParagraph = new NSMutableParagraphStyle();
            // Long workout names are cut with an ellipsis at the end instead of overrunning the
            // date.
            titleStringParagraph.LineBreakMode = NSLineBreakMode.TruncatingTail;
            titleStringAttributes.ParagraphStyle = titleStringParagraph;
            var titleString = new NSAttributedString(WorkoutName ?? "", titleStringAttributes);
            titleString.DrawInRect(titleFrame);

            //Metrics Frame
            var metricsFrame = new CGRect(shadowFrame.Width + 20, frame.Height / 2 + 2, frame.Width - shadowFrame.Width - 20, frame.Height / 2);
            var metricsPoint = metricsFrame.Location;

            //Metrics: Duration
            var x = DrawMetric("DURATION", Duration, metricsPoint);

            //Metrics: Tss
            x = DrawMetric("TSS", Tss, metricsPoint = metricsPoint.AddX(x + 20), IsOutside || !HasPrescribedValues ? null : PrescribedTss);

            //Metrics: Intensity Factor
            x = DrawMetric("IF", IntensityFactor, metricsPoint = metricsPoint.AddX(x + 20), IsOutside || !HasPrescribedValues ? null : PrescribedIntensityFactor);

            //Metrics: Calories
            x = DrawMetric("kJ (Cal)", Kj, metricsPoint = metricsPoint.AddX(x + 20), IsOutside || !HasPrescribedValues ? null : PrescribedKj);

            //Metrics: Normalized Power
            x = DrawMetric("NP", Np, metricsPoint = metricsPoint.AddX(x + 20));

            if (IsOutside)
            {
                metricsPoint = metricsPoint.AddX(x + 20);

                //Line
                var borderLine = new UIBezierPath {LineWidth = x = 1};
                borderLine.MoveTo(new CGPoint(metricsPoint.X, metricsFrame.Top));
                borderLine.AddLineTo(new CGPoint(metricsPoint.X, metricsFrame.Top + 43));
                Colors.CharcoalLight.SetStroke();
                borderLine.Stroke();

                //Outside: Distance
                var distance = "---";
                // Without a value "---" is shown; otherwise kilometres are converted to miles for
                // imperial users and printed with one decimal.
                if (Distance.HasValue)
                {
                    var distances = IsMetric ? Distance.Value : Conversions.KilometersToMiles(Distance.Value);
                    distance = $"{distances:F1} {(IsMetric ? "km" : "miles")}";
                }
                x = DrawMetric("DISTANCE", distance, metricsPoint = metricsPoint.AddX(x + 20));

                metricsPoint = metricsPoint.AddX(x + 20);

                // Speed is drawn only if more than 86 points remain before the metrics frame's
                // right edge, so on narrow cards it is dropped instead of overflowing.
                if (metricsFrame.Right > metricsPoint.X + 86)
                {
                    //Outside Speed
                    var speed = "---";
                    if (AverageSpeed.HasValue)
                    {
                        var speeds = IsMetric ? AverageSpeed.Value : Conversions.KmPerHourToMilesPerHour(AverageSpeed.Value);
                        speed = $"{speeds:F1} {(IsMetric ? "kph" : "mph")}";
                    }
                    x = DrawMetric("SPEED", speed, metricsPoint);
                }
            }

            //Metrics Border
            var borderLine01 = new UIBezierPath { LineWidth = 1 };
            // A one-point divider between the title row and the metrics, using the same horizontal
            // insets as the date frame.
            var metricsBorderFrame = new CGRect(
                shadowFrame.Width + 20, 
                frame.Height / 2 - 6,
                frame.Width - shadowFrame.Width - 40, 1);
            borderLine01.MoveTo(new CGPoint(metricsBorderFrame.Left, metricsBorderFrame.Top));
            borderLine01.AddLineTo(new CGPoint(metricsBorderFrame.Right, metricsBorderFrame.Top));
            Colors.CharcoalLight.SetStroke();
            borderLine01.Stroke();

            //Icons Frame
            PaintIcons(frame, 20);
        }

        public void PaintIcons(CGRect shadowFrame, float leftRightPadding)
        {
            // Counts the enabled icons; with none enabled the frame has zero width and nothing is
            // drawn.
            var iconIndex = new[] {ShowInstructions, ShowTeam, ShowVideo, ShowCustom, ShowNotes}.Count(x => x);

            // Width is 22 per icon plus 15 between neighbours: 3 icons give 66 + 30 = 96, which
            // matches the 37-point step (22 + 15) used while drawing.
            var iconFrameSize = new CGSize(iconIndex * 22f, 22);
            if (iconIndex > 1) { iconFrameSize = iconFrameSize.AddWidth((iconIndex - 1) * 15); }

            // The strip ends leftRightPadding * 2 points from the right edge (40 with the 20 Paint
            // passes), and its y is the height less the icon height less 30.
            var iconFrameLocation = new CGPoint(
                shadowFrame.Width - iconFrameSize.Width - leftRightPadding * 2,
                shadowFrame.Height - iconFrameSize.Height - 30);

            var context = UIGraphics.GetCurrentContext();
            // The translations below move the drawing origin; saving and restoring the state keeps
            // them from shifting the thumbnail and race marker drawn after this.
            context.SaveState();
            context.TranslateCTM(iconFrameLocation.X, iconFrameLocation.Y);

            var iconFrame = new CGRect(0, 0, 22, 22);
            // Icons are drawn in this fixed order, each one shifting the origin 37 points right
            // for the next enabled icon.
            if (ShowInstructions)
            {
                Icons.DrawInstructions(iconFrame, Colors.GreyLight, true);
                context.TranslateCTM(37, 0);
            }
            if (ShowTeam)
            {
                Icons.DrawTeam(iconFrame, Colors.GreyLight, true);
                context.TranslateCTM(37, 0);
            }
            if (ShowVideo)
            {
                Icons.DrawVideoWorkout(iconFrame, Colors.GreyLight, true);
                context.TranslateCTM(37, 0);
            }
            if (ShowCustom)
            {
                Icons.DrawCustomWorkout(iconFrame, Colors.GreyLight, true);
                context.TranslateCTM(37, 0);
            }
            if (ShowNotes)
            {
                Icons.DrawNotes(iconFrame, Colors.GreyLight, true);
                context.TranslateCTM(37, 0);
            }

            context.RestoreState();
        }

        private static float DrawMetric(string label, string value, CGPoint point, string prescribedValue = null)
        {
            var valueString = new NSMutableAttributedString(new NSAttributedString(value ?? "", new NSStringAttributes
            {
                Font = UIFont.FromName("SFUIDisplay-Medium", 18),
                ForegroundColor = Colors.GreyLight
            }));

            // A prescribed target is appended as " / value" in a smaller font; blank or whitespace
            // targets are left out.
            if (!string.IsNullOrWhiteSpace(prescribedValue))
            {
                valueString.Append(new NSAttributedString($" / {prescribedValue}", new NSStringAttributes
                {
                    Font = UIFont.FromName("SFUIDisplay-Regular", 14),
                    ForegroundColor = Colors.GreyLight
                }));
            }

            valueString.DrawAtPoint(point);

            var labelString = new NSAttributedString(label ?? "", new NSStringAttributes
            {
                Font = UIFont.FromName("SFUIDisplay-Bold", 12),
                ForegroundColor = Colors.Grey
            });
            // The label is drawn at the value's height less 2 points from the value's origin, so
            // label and value stay together whatever the value's font size.
            labelString.DrawAtPoint(new CGPoint(point.X, point.Y + valueString.Size.Height - 2));

            // Returns the wider of the two strings so the caller can place the next column past
            // both.
            return (float)Math.Max(valueString.Size.Width, labelString.Size.Width);
        }

        #endregion
    }
}
