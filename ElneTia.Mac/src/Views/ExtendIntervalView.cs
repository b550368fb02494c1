/*
 * Builds a strip holding three alternative controls at the same left-aligned, vertically centered
 * spot. They are an outlined "Extend Warmup" button, a row of cancel and extend-by-1, 5 or 10
 * minutes buttons, and an undo panel. The button and the undo panel start hidden and the options
 * row does not. The layout never separates them, so only their Hidden state decides which one
 * shows.
 */
using Cirrious.FluentLayouts.Touch;

using AppKit;
using CoreGraphics;

using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class ExtendIntervalView : View
    {
        public NSButton Button { get; } = new OutlinedButton(false, false)
        {
            Hidden = true,
            HorizontalPadding = 6,
            VerticalPadding = 0,
            Style = OutlineButtonStyle.Dark,
            Title = "Extend Warmup",
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        public OptionsView Options { get; } = new OptionsView
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        public ExtendIntervalUndo Undo { get; } = new ExtendIntervalUndo
        {
            // Initially hidden
            Hidden = true,
            
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public ExtendIntervalView()
        {
            // Customize the undo content
            Undo.DurationTextBlock.FontSize = 14;
            // The undo panel's duration and label text are set to 14 points and its button to 12,
            // replacing the panel's own sizes.
            Undo.LabelTextBlock.FontSize = 14;
            Undo.Button.FontSize = 12;
            
            // Add subviews
            AddSubview(Button);
            AddSubview(Options);
            AddSubview(Undo);
            
            // Constraints for the 3 elements
            this.AddConstraints(
                Button.AtLeftOf(this),
                Button.WithSameCenterY(this),
                Button.Right().LessThanOrEqualTo().RightOf(this)
            );

            // The options row and undo panel get the same three constraints as the button: pinned
            // to the left edge, centered vertically, and kept from passing the right edge. All
            // three therefore overlap in the same place.
            this.AddConstraints(
                Options.AtLeftOf(this),
                Options.WithSameCenterY(this),
                Options.Right().LessThanOrEqualTo().RightOf(this)
            );

            this.AddConstraints(
                Undo.AtLeftOf(this),
                Undo.WithSameCenterY(this),
                Undo.Right().LessThanOrEqualTo().RightOf(this)
            );
        }
        
        public class OptionsView : NSStackView
        {
            public Controls.Base.Button CancelButton { get; } = new DefaultButton
            {
                Title = "Cancel",
                Style = DefaultButtonStyle.Grey,
                HorizontalPadding = 6,
                VerticalPadding = 0,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            
            public Controls.Base.Button Extend1MinuteButton { get; } = new ExtendIntervalButton
            {
                DurationInMinutes = 1,
                HorizontalPadding = 6,
                VerticalPadding = 0,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            
            public Controls.Base.Button Extend5MinutesButton { get; } = new ExtendIntervalButton
            {
                DurationInMinutes = 5,
                HorizontalPadding = 6,
                VerticalPadding = 0,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            public Controls.Base.Button Extend10MinutesButton { get; } = new ExtendIntervalButton
            {
                DurationInMinutes = 10,
                HorizontalPadding = 6,
                VerticalPadding = 0,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            
            public OptionsView()
            {
                Orientation = NSUserInterfaceLayoutOrientation.Horizontal;
                Spacing = 2;
            
                // Every button is added with center gravity, so the order of the AddView calls
                // sets the left-to-right order: cancel, then 1, 5 and 10 minutes.
                AddView(CancelButton, NSStackViewGravity.Center);
                // Widens only the gap after the cancel button, from the default 2 points to 5. It
                // comes after cancel is added because custom spacing applies to a view the stack
                // already holds.
                SetCustomSpacing(5, CancelButton);

                AddView(Extend1MinuteButton, NSStackViewGravity.Center);
                AddView(Extend5MinutesButton, NSStackViewGravity.Center);
                AddView(Extend10MinutesButton, NSStackViewGravity.Center);
            }
        }
    }
}
