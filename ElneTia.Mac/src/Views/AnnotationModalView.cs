/*
 * Lays out a fixed-width modal that shows one annotation: a large title next to an EditButton, a
 * divider, then a "Notes" heading marked by a coloured bar, and the scrollable note text. All
 * content sits in a vertical stack spaced 20 points apart. That stack is inset from the view by
 * WorkoutView's margins at the left, top and right, and by 20 points at the bottom. Text sets the
 * note body and hides the Notes heading whenever the text is null, empty or whitespace.
 * AnnotationColor recolours the bar beside that heading.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.DebuggingTools;

namespace ElneTia.Mac.Views
{
    public class AnnotationModalView : View, IModalView
    {
        /// <summary>
        /// Kept as a field so the Text setter can hide or show the heading.
        /// </summary>
        private readonly NSStackView _notesHeader;
        private readonly View _annotationColorView;
        private readonly TextBlock _title;
        private readonly TextBlock _notes;

        public Subject<bool> Shown { get; } = new Subject<bool>();
        public Button EditButton { get; } = new PopoutButton { Title = "View Annotation", TranslatesAutoresizingMaskIntoConstraints = false };

        public static readonly float LeftMargin = 60, TopMargin = 30, RightMargin = 30;

        public AnnotationModalView()
        {
            // Items in the outer stack are left-aligned and 20 points apart.
            var stackView = new NSStackView { Alignment = NSLayoutAttribute.Left, Orientation = NSUserInterfaceLayoutOrientation.Vertical, Spacing = 20, TranslatesAutoresizingMaskIntoConstraints = false };
            var addNoteHeaderStackView = new NSStackView { Orientation = NSUserInterfaceLayoutOrientation.Vertical, Spacing = 8, TranslatesAutoresizingMaskIntoConstraints = false };
            var noteTitleEditButtonStackView = new NSStackView { Orientation = NSUserInterfaceLayoutOrientation.Horizontal, Spacing = 8, TranslatesAutoresizingMaskIntoConstraints = false };

            // Long titles are cut off at the end with an ellipsis and do not wrap.
            _title = new TextBlock { Editable = false, FontFamily = "BebasNeueBold", FontSize = 48, LineBreakMode = NSLineBreakMode.TruncatingTail, StringValue = "WEIGHT TRAINING", TextColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };
            // 251 is just above AppKit's default low priority of 250, so the title resists
            // stretching past its text ahead of views left at 250.
            _title.SetContentHuggingPriorityForOrientation(251, NSLayoutConstraintOrientation.Horizontal);
            noteTitleEditButtonStackView.AddView(_title, NSStackViewGravity.Leading);
            noteTitleEditButtonStackView.AddView(EditButton, NSStackViewGravity.Trailing);
            // Keeps the title and the button on one horizontal centre line, whatever their
            // heights.
            noteTitleEditButtonStackView.AddConstraints(_title.WithSameCenterY(EditButton));
            addNoteHeaderStackView.AddView(noteTitleEditButtonStackView, NSStackViewGravity.Leading);

            var divider = new View { BackgroundColor = Colors.GreyLighter, TranslatesAutoresizingMaskIntoConstraints = false };
            addNoteHeaderStackView.AddView(divider, NSStackViewGravity.Leading);
            // The divider is 1 point tall and spans the whole header stack.
            addNoteHeaderStackView.AddConstraints(divider.WithSameWidth(addNoteHeaderStackView), divider.Height().EqualTo(1));
            stackView.AddView(addNoteHeaderStackView, NSStackViewGravity.Leading);
            // The header block is fixed at 80 points tall, however large the title font makes the
            // row.
            stackView.AddConstraints(addNoteHeaderStackView.Height().EqualTo(80));

            _notesHeader = new NSStackView { Orientation = NSUserInterfaceLayoutOrientation.Horizontal, TranslatesAutoresizingMaskIntoConstraints = false };
            _annotationColorView = new View { BackgroundColor = NSColor.Red, TranslatesAutoresizingMaskIntoConstraints = false };
            var notesLabel = new TextBlock { Editable = false, FontFamily = "SFUIDisplay-Bold", FontSize = 14, StringValue = "Notes", TextColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };
            // The bar is 2 points wide and exactly as tall as the "Notes" label.
            _notesHeader.AddConstraints(_annotationColorView.Width().EqualTo(2), notesLabel.WithSameHeight(_annotationColorView));
            _notesHeader.AddView(_annotationColorView, NSStackViewGravity.Leading);
            _notesHeader.AddView(notesLabel, NSStackViewGravity.Leading);
            stackView.AddView(_notesHeader, NSStackViewGravity.Leading);

            _notes = new TextBlock { Editable = false, FontSize = 14, TextColor = Colors.Black, TranslatesAutoresizingMaskIntoConstraints = false };
            // The note text is the scroll view's document. The custom scroller's slot is inset 10
            // points at the top and 20 at the bottom.
            var scrollView = new ScrollView(hasVerticalScroller: false) { DocumentView = _notes, VerticalScroller = new ScrollBarLight { SlotInsets = new NSEdgeInsets(10, 3, 20, 3) }, TranslatesAutoresizingMaskIntoConstraints = false };
            // Pins the text to the top-left of the clip view and 15 points from its right, so
            // lines wrap short of the scroller.
            scrollView.AddConstraints(
                _notes.WithSameLeft(scrollView.ContentView),
                _notes.WithSameTop(scrollView.ContentView),
                _notes.AtRightOf(scrollView.ContentView, 15));
            stackView.AddView(scrollView, NSStackViewGravity.Leading);
            // Stretches the scroll area to the full width of the stack, while the stack's other
            // items stay left-aligned.
            stackView.AddConstraints(
                scrollView.Left().EqualTo().LeftOf(stackView),
                scrollView.Right().EqualTo().RightOf(stackView));

            AddSubview(stackView);
            AddConstraints(
                stackView.AtLeftOf(this, WorkoutView.LeftMargin),
                stackView.AtTopOf(this, WorkoutView.TopMargin),
                stackView.Right().EqualTo().RightOf(this).Minus(WorkoutView.RightMargin),
                stackView.AtBottomOf(this, 20));
        }

        /// <summary>
        /// The width is the same 575 points whatever the content.
        /// </summary>
        public nfloat ModalWidth => 575;

        /// <summary>
        /// Recolours the bar next to "Notes". It stays red until assigned.
        /// </summary>
        public NSColor AnnotationColor
        {
            get { return _annotationColorView.BackgroundColor; }
            set { _annotationColorView.BackgroundColor = value; }
        }

        public string Text
        {
            get { return _notes.StringValue; }
            set
            {
                _notes.StringValue = value;
                // Only the heading is hidden. The empty or whitespace text itself is still set, so
                // the scroll area keeps its place in the stack.
                _notesHeader.Hidden = string.IsNullOrWhiteSpace(value);
            }
        }

        public string Title
        {
            get { return _title.StringValue; }
            set { _title.StringValue = value; }
        }
    }
}
