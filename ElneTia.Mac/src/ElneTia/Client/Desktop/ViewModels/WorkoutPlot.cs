/*
 * Builds an OxyPlot chart of a workout's target watts. Each interval contributes one point at its
 * start and one at its end, and the points are joined into a filled area over a time axis from
 * zero to the last interval's end. Mouse handlers map the pointer's x position back to seconds and
 * find the interval under it. They write formatted readouts into the shared tracker view model and
 * hide it outside any interval or when the pointer leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A workout's chart: the target watts of its intervals over time (targets are fractions of FTP),
    /// with the readout of the point under the mouse.
    /// </summary>
    public static class WorkoutPlot
    {
        public static PlotModel Create(IList<WorkoutInterval> intervals, int ftp, WorkoutTrackerViewModel tracker)
        {
            var plot = new PlotModel();
            // With no intervals, DefaultIfEmpty gives a 0 to 1 axis instead of letting Max throw
            // on an empty sequence.
            var time = new LinearAxis { Position = AxisPosition.Bottom, Minimum = 0, Maximum = intervals.Select(x => x.End).DefaultIfEmpty(1).Max(), IsZoomEnabled = false, IsPanEnabled = false };
            plot.Axes.Add(time);
            plot.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Minimum = 0, IsZoomEnabled = false, IsPanEnabled = false });
            var target = new AreaSeries { Title = "Target" };
            foreach (var interval in intervals)
            {
                // Targets are FTP fractions, so 0.75 with an ftp of 200 plots 150 W. Two points
                // per interval draw ramps within it, and a vertical step where adjacent targets
                // differ.
                target.Points.Add(new DataPoint(interval.Start, interval.StartTarget * ftp));
                target.Points.Add(new DataPoint(interval.End, interval.EndTarget * ftp));
            }
            plot.Series.Add(target);

            plot.MouseMove += (s, e) =>
            {
                // Converts the pointer's screen x back into seconds on the time axis, so the
                // lookup below works in workout time.
                var seconds = time.InverseTransform(e.Position.X);
                // End is exclusive, so a boundary second belongs to the next interval. Past the
                // last end, nothing matches and the tracker hides.
                var interval = intervals.FirstOrDefault(x => seconds >= x.Start && seconds < x.End);
                if (interval == null)
                {
                    tracker.IsHidden = true;
                    return;
                }
                var fraction = interval.TargetAt(seconds);
                // Rounded to the nearest second, so 90.6 shows 0:01:31.
                tracker.Time = TimeSpan.FromSeconds(Math.Round(seconds)).ToString(@"h\:mm\:ss");
                tracker.TargetFtpPercent = (fraction * 100).ToString("F0") + "%";
                tracker.TargetWatts = (fraction * ftp).ToString("F0") + " W";
                tracker.IntervalDuration = TimeSpan.FromSeconds(interval.End - interval.Start).ToString(@"h\:mm\:ss");
                // The box stays inside the plot: past the right edge it shows left of the pointer.
                tracker.XOffset = e.Position.X + tracker.TrackerWidth > plot.PlotArea.Right ? e.Position.X - tracker.TrackerWidth : e.Position.X;
                tracker.IsHidden = false;
            };
            // Leaving the plot hides the readout even when the last move was inside an interval.
            plot.MouseLeave += (s, e) => tracker.IsHidden = true;
            return plot;
        }
    }
}
