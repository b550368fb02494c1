using System;
using System.Runtime.CompilerServices;
using AppKit;
using CoreGraphics;
using Foundation;
using OxyPlot.Xamarin.Mac;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Body of a saved workout record: plot, icons, interval list, notes field and save/cancel
    /// buttons inside a scroll view.
    /// </summary>
    public class WorkoutRecordViewContent : PaintedView
    {
        readonly IntervalListView _intervalsView;
        readonly ScrollView _scrollView;

        public IObservable<bool> Scrolled => _scrollView.Scrolled;
        public PlotView PlotView { get; }
        public WorkoutIconsGroup IconsGroup { get; }

        public ListView IntervalsView => _intervalsView.List;

        public UserInput NotesInput { get; }

        public NSButton SaveButton { get; }
        public NSButton CancelButton { get; }

        /// <summary>
        /// Resets the outer scroll view and the interval list together, because each scrolls on its
        /// own. Resetting only one would leave the other at its old offset.
        /// </summary>
        public void ScrollToTop()
        {
            _scrollView.ScrollToTop();
            _intervalsView.ScrollToTop();
        }
    }
}
