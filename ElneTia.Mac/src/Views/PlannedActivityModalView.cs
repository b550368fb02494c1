/*
 * Lays out a fixed-width modal for one planned activity. The top row holds the title, a
 * ScheduledDateView, a stretchable spacer and the EditButton, above a divider. Below that come a
 * 71-point sub-header for distance, duration, TSS and units, a 20-point gap, a "Notes" heading and
 * the scrollable notes. Distance, Duration, IsMetric and Tss pass straight through to the
 * sub-header. Date, IsCompleted and IsInPast are stored here, and a change to any of them runs
 * Refresh, which decides whether the scheduled-date badge shows Date or hides. Text hides the
 * Notes heading for blank notes.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.DebuggingTools;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class PlannedActivityModalView : View, IModalView
    {
        private readonly NSStackView _notesHeader;
        private readonly View _notesColorBlock;
        private readonly TextBlock _title;
        /// <summary>
        /// Created visible with an empty date line. It changes only once Refresh runs.
        /// </summary>
        private readonly ScheduledDateView _scheduledIndicator;
        private readonly TextBlock _notes;
        private readonly PlannedActivityModalSubHeader SubHeader = new PlannedActivityModalSubHeader { TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// Defaults to DateTime.MinValue until Date is assigned.
        /// </summary>
        private DateTime _date;
        private bool _isCompleted;
        private bool _isInPast;

        public Subject<bool> Shown { get; } = new Subject<bool>();
        public Button EditButton { get; } = new PopoutButton { Title = "View Activity", TranslatesAutoresizingMaskIntoConstraints = false };

        public static readonly float LeftMargin = 60, TopMargin = 30, RightMargin = 30;

        public PlannedActivityModalView()
        {
            var stackView = new NSStackView { Orientation = NSUserInterfaceLayoutOrientation.Vertical, TranslatesAutoresizingMaskIntoConstraints = false };
            var addNoteHeaderStackView = new NSStackView { Orientation = NSUserInterfaceLayoutOrientation.Vertical, TranslatesAutoresizingMaskIntoConstraints = false };
            var noteTitleEditButtonStackView = new NSStackView { Orientation = NSUserInterfaceLayoutOrientation.Horizontal, Spacing = 10, TranslatesAutoresizingMaskIntoConstraints = false };

            _title = new TextBlock { FontFamily = "BebasNeueBold", FontSize = 48, LineBreakMode = NSLineBreakMode.TruncatingTail, StringValue = "WEIGHT TRAINING", TextColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };
            _title.SetContentHuggingPriorityForOrientation(251, NSLayoutConstraintOrientation.Horizontal);
            _scheduledIndicator = new ScheduledDateView { Hidden = false, TranslatesAutoresizingMaskIntoConstraints = false };
            // This 249-priority spacer absorbs spare row width. Because every item uses Leading
            // gravity, it pushes EditButton to the far right.
            var noteTitleEditButtonStackSpacer = SpacerForOrientation(NSLayoutConstraintOrientation.Horizontal);
            noteTitleEditButtonStackView.AddView(_title, NSStackViewGravity.Leading);
            noteTitleEditButtonStackView.AddView(_scheduledIndicator, NSStackViewGravity.Leading);
            noteTitleEditButtonStackView.AddView(noteTitleEditButtonStackSpacer, NSStackViewGravity.Leading);
            noteTitleEditButtonStackView.AddView(EditButton, NSStackViewGravity.Leading);
            noteTitleEditButtonStackView.AddConstraints(_title.WithSameCenterY(EditButton));
            addNoteHeaderStackView.AddView(noteTitleEditButtonStackView, NSStackViewGravity.Leading);

            // This vertical spacer stretches inside the 80-point header block, which sends the
            // divider to its bottom edge.
            var addNoteHeaderStackSpacer = SpacerForOrientation(NSLayoutConstraintOrientation.Vertical);
            addNoteHeaderStackView.AddView(addNoteHeaderStackSpacer, NSStackViewGravity.Leading);
            var divider = new View { BackgroundColor = Colors.GreyLighter, TranslatesAutoresizingMaskIntoConstraints = false };
            addNoteHeaderStackView.AddView(divider, NSStackViewGravity.Leading);
            addNoteHeaderStackView.AddConstraints(divider.WithSameWidth(addNoteHeaderStackView), divider.Height().EqualTo(1));
            stackView.AddView(addNoteHeaderStackView, NSStackViewGravity.Leading);
            stackView.AddConstraints(addNoteHeaderStackView.Height().EqualTo(80));

            stackView.AddView(SubHeader, NSStackViewGravity.Leading);
            stackView.AddConstraints(SubHeader.WithSameWidth(stackView));
            // The sub-header spans the stack's width at a fixed 71 points tall.
            stackView.AddConstraints(SubHeader.Height().EqualTo(71));

            var spacer2 = SpacerForOrientation(NSLayoutConstraintOrientation.Vertical);
            stackView.AddView(spacer2, NSStackViewGravity.Leading);
            // A fixed 20-point gap sits between the sub-header and the Notes heading.
            stackView.AddConstraints(spacer2.Height().EqualTo(20));

            // NOTES HEADER

            _notesHeader = new NSStackView { Orientation = NSUserInterfaceLayoutOrientation.Horizontal, TranslatesAutoresizingMaskIntoConstraints = false };
            _notesColorBlock = new View { BackgroundColor = NSColor.Red, TranslatesAutoresizingMaskIntoConstraints = false };
            var notesLabel = new TextBlock { Editable = false, FontFamily = "SFUIDisplay-Bold", FontSize = 14, StringValue = "Notes", TextColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };
            var spacer = new NSView { TranslatesAutoresizingMaskIntoConstraints = false };
            // At 249 this spacer gives way before the bar and the label, so it fills the rest of
            // the heading row instead of stretching them.
            spacer.SetContentCompressionResistancePriority(249, NSLayoutConstraintOrientation.Horizontal);
            spacer.SetContentHuggingPriorityForOrientation(249, NSLayoutConstraintOrientation.Horizontal);
            // The bar is 4 points wide and matches the label's height.
            _notesHeader.AddConstraints(_notesColorBlock.Width().EqualTo(4), notesLabel.WithSameHeight(_notesColorBlock));
            _notesHeader.AddView(_notesColorBlock, NSStackViewGravity.Leading);
            _notesHeader.AddView(notesLabel, NSStackViewGravity.Leading);
            _notesHeader.AddView(spacer, NSStackViewGravity.Leading);
            stackView.AddView(_notesHeader, NSStackViewGravity.Leading);

            ConstraintsVisualizer.Prepare(_notesHeader);

            // NOTES TEXT

            _notes = new TextBlock { Editable = false, FontSize = 14, TextColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };
            // The notes are the scroll view's document, and the custom scroller's slot is inset 10
            // points at the top and 20 at the bottom.
            var scrollView = new ScrollView(hasVerticalScroller: false) { DocumentView = _notes, VerticalScroller = new ScrollBarLight{ SlotInsets = new NSEdgeInsets(10, 3, 20, 3)}, TranslatesAutoresizingMaskIntoConstraints = false };
            scrollView.AddConstraints(
                _notes.WithSameLeft(scrollView.ContentView),
                _notes.WithSameTop(scrollView.ContentView),
                _notes.WithSameRight(scrollView.ContentView));
            stackView.AddView(scrollView, NSStackViewGravity.Leading);
            // The notes area starts 44 points in from the stack's left edge and runs to its right
            // edge, while the heading above stays flush left.
            stackView.AddConstraints(
                scrollView.Left().EqualTo().LeftOf(stackView).Plus(44),
                scrollView.WithSameRight(stackView));
            ConstraintsVisualizer.Prepare(scrollView);

            // LAYOUT

            AddSubview(stackView);
            // Insets the stack by WorkoutView's margins on the left, top and right, and sits flush
            // at the bottom.
            AddConstraints(
                stackView.AtLeftOf(this, WorkoutView.LeftMargin),
                stackView.AtTopOf(this, WorkoutView.TopMargin),
                stackView.Right().EqualTo().RightOf(this).Minus(WorkoutView.RightMargin),
                stackView.WithSameBottom(this));

            ConstraintsVisualizer.Prepare(this);
        }

        public nfloat ModalWidth => 575;

        public DateTime Date
        {
            get { return _date; }
            set
            {
                // Refresh runs only on an actual change. Assigning a value equal to the current
                // one, including the initial default, leaves the badge as it was.
                if (_date != value)
                {
                    _date = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// The value is stored and shown by the sub-header; this view keeps no copy.
        /// </summary>
        public double? Distance
        {
            get { return SubHeader.Distance; }
            set { SubHeader.Distance = value; }
        }

        public TimeSpan? Duration
        {
            get { return SubHeader.Duration; }
            set { SubHeader.Duration = value; }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                // Same rule as Date: Refresh runs only on an actual change.
                if (_isCompleted != value)
                {
                    _isCompleted = value;
                    Refresh();
                }
            }
        }

        public bool IsInPast
        {
            get { return _isInPast; }
            set
            {
                // Same rule as Date: Refresh runs only on an actual change.
                if (_isInPast != value)
                {
                    _isInPast = value;
                    Refresh();
                }
            }
        }

        public bool IsMetric
        {
            get { return SubHeader.IsMetric; }
            set { SubHeader.IsMetric = value; }
        }

        public string Text
        {
            get { return _notes.StringValue; }
            set
            {
                _notes.StringValue = value;
                // Only the heading hides for null, empty or whitespace notes; the text is still
                // assigned.
                _notesHeader.Hidden = string.IsNullOrWhiteSpace(value);
            }
        }

        public string Title
        {
            get { return _title.StringValue; }
            set { _title.StringValue = value; }
        }

        public int? Tss
        {
            get { return SubHeader.Tss; }
            set { SubHeader.Tss = value; }
        }

        /// <summary>
        /// Decides what the badge shows from the three stored values. For example, with IsCompleted
        /// false and IsInPast false it shows Date. With IsInPast true, or with IsCompleted true
        /// whatever IsInPast is, it passes null, which hides the badge.
        /// </summary>
        private void Refresh()
        {
            if (IsCompleted) _scheduledIndicator.Refresh(null);
            else _scheduledIndicator.Refresh(IsInPast ? (DateTime?)null : Date);
        }

        /// <summary>
        /// Builds a blank view whose hugging and compression resistance along one axis sit at 249,
        /// below the default low of 250. It therefore stretches or shrinks before neighbouring
        /// views at default priorities.
        /// </summary>
        private static NSView SpacerForOrientation(NSLayoutConstraintOrientation orientation)
        {
            var spacer = new NSView { TranslatesAutoresizingMaskIntoConstraints = false };
            spacer.SetContentCompressionResistancePriority(249, orientation);
            spacer.SetContentHuggingPriorityForOrientation(249, orientation);
            return spacer;
        }
    }
}
