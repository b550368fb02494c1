/*
 * Scrollable body of a workout record: the plot, icons, interval list, notes field and buttons sit
 * in one document view inside a scroll view that fills this view. Scrolled passes on the scroll
 * view's own observable, and IntervalsView exposes the list held inside the interval view.
 * ScrollToTop resets both the outer scroll view and the inner list.
 */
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
        /// Plot, icons, interval list, notes field and the Save and Cancel buttons are stacked top
        /// to bottom inside one document view. Save and Cancel start hidden, as the notes start
        /// clean.
        /// </summary>
        public WorkoutRecordViewContent()
        {
            PlotView = new PlotView { TranslatesAutoresizingMaskIntoConstraints = false };
            IconsGroup = new WorkoutIconsGroup { Color = Colors.GreyLight, TranslatesAutoresizingMaskIntoConstraints = false };
            _intervalsView = new IntervalListView { TranslatesAutoresizingMaskIntoConstraints = false };
            NotesInput = new UserInput { PlaceholderString = "Notes", TranslatesAutoresizingMaskIntoConstraints = false };
            SaveButton = new OutlinedButton { Hidden = true, Style = OutlineButtonStyle.Green, Title = "Save", TranslatesAutoresizingMaskIntoConstraints = false };
            CancelButton = new OutlinedButton { Hidden = true, Style = OutlineButtonStyle.Light, Title = "Cancel", TranslatesAutoresizingMaskIntoConstraints = false };

            _scrollView = new ScrollView(hasVerticalScroller: false)
            {
                VerticalScroller = new ScrollBarLight { SlotInsets = new NSEdgeInsets((nfloat)10, (nfloat)3, (nfloat)20, (nfloat)3) },
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            var documentView = new Controls.Base.View { TranslatesAutoresizingMaskIntoConstraints = false };

            documentView.AddSubview(PlotView);
            documentView.AddSubview(IconsGroup);
            documentView.AddSubview(_intervalsView);
            documentView.AddSubview(NotesInput);
            documentView.AddSubview(SaveButton);
            documentView.AddSubview(CancelButton);

            // The 20-point right inset leaves room for the scroller. The list is six 42-point rows
            // high and scrolls on its own.
            documentView.AddConstraints(PlotView.WithSameLeft(documentView), PlotView.WithSameTop(documentView), PlotView.AtRightOf(documentView, 20), PlotView.Height().EqualTo(300));
            // The icons are pinned only on the right and below the plot, so they keep their own
            // width against the right inset.
            documentView.AddConstraints(IconsGroup.Below(PlotView, 10), IconsGroup.AtRightOf(documentView, 20));
            documentView.AddConstraints(_intervalsView.WithSameLeft(documentView), _intervalsView.Below(IconsGroup, 10), _intervalsView.AtRightOf(documentView, 20), _intervalsView.Height().EqualTo(294));
            documentView.AddConstraints(NotesInput.WithSameLeft(documentView), NotesInput.Below(_intervalsView, 20), NotesInput.AtRightOf(documentView, 20), NotesInput.Height().EqualTo(100));
            // Pinning Save to the document view's bottom gives the document view its height.
            documentView.AddConstraints(SaveButton.WithSameLeft(documentView), SaveButton.Below(NotesInput, 10), SaveButton.AtBottomOf(documentView, 20));
            documentView.AddConstraints(CancelButton.ToRightOf(SaveButton, 20), CancelButton.WithSameTop(SaveButton));

            _scrollView.DocumentView = documentView;

            // The document view is pinned to the content view's left, top and right only. Its
            // width follows the scroll view, so it never scrolls sideways, and its height comes
            // from its stacked children: 300 + 10 + icons + 10 + 294 + 20 + 100 + 10 + Save button
            // + 20 points. Anything taller than the scroll view scrolls vertically.
            _scrollView.AddConstraints(
                documentView.WithSameLeft(_scrollView.ContentView),
                documentView.WithSameTop(_scrollView.ContentView),
                documentView.WithSameRight(_scrollView.ContentView));

            AddSubview(_scrollView);

            // The scroll view fills this view, so this view's size sets how much of the document
            // is visible at once.
            AddConstraints(_scrollView.SameAs(this));
        }

        /// <summary>
        /// Both are reset because the interval list scrolls separately from the outer document.
        /// </summary>
        public void ScrollToTop()
        {
            _scrollView.ScrollToTop();
            _intervalsView.ScrollToTop();
        }
    }
}
