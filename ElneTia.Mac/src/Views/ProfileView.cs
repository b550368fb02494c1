/*
 * Lays out a modal profile editor in three bands that share the header's left and right edges: a
 * header at the top, scrollable inputs in the middle and a 40-point footer at the bottom. A thin
 * gradient under the header appears only while the inputs are scrolled. A mouse-down anywhere on
 * the view clears keyboard focus from the inputs.
 */
using CoreGraphics;
using System;
using System.Reactive.Subjects;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class ProfileView : View, IModalView
    {
        public ProfileViewHeader Header { get; } = new ProfileViewHeader {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public ProfileViewInputs Inputs { get; } = new ProfileViewInputs {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public ProfileViewFooter Footer { get; } = new ProfileViewFooter {
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public Subject<bool> Shown { get; } = new Subject<bool>();


        public ProfileView()
        {
            CapturesMouse = true;

            var dropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.GreyLighter)) {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            
            var inputScrollView = new ScrollView(false) {
                DocumentView = Inputs,
                VerticalScroller = new ScrollBarLight(),
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            
            // Inputs are pinned to the content view's left, top and right but not its bottom, so
            // their height comes from their own constraints and any overflow scrolls vertically.
            inputScrollView.AddConstraints(
                Inputs.WithSameLeft(inputScrollView.ContentView),
                Inputs.WithSameTop(inputScrollView.ContentView),
                Inputs.WithSameRight(inputScrollView.ContentView)
            );

            AddSubview(Header);
            AddSubview(inputScrollView);
            AddSubview(Footer);
            // Added last so it draws above the scroll view; Below(Header, -1) tucks it one point
            // up under the header's bottom edge.
            AddSubview(dropShadow);

            AddConstraints(
                Header.AtLeftOf(this, 60),
                Header.AtTopOf(this, 30),
                Header.AtRightOf(this, 30)
            );

            AddConstraints(
                dropShadow.WithSameLeft(this),
                dropShadow.Below(Header, -1),
                dropShadow.WithSameRight(this),
                dropShadow.Height().EqualTo(10)
            );
            
            AddConstraints(
                inputScrollView.WithSameLeft(Header),
                inputScrollView.Below(Header, 0),
                inputScrollView.WithSameRight(Header)
            );

            // The scroll view has no height constraint of its own. The header is fixed at the top
            // and the footer sits 40 high and 30 points from the bottom, so the scroll view takes
            // whatever height is left between them.
            AddConstraints(
                Footer.WithSameLeft(Header),
                Footer.Below(inputScrollView, 0),
                Footer.WithSameRight(Header),
                Footer.AtBottomOf(this, 30),
                Footer.Height().EqualTo(40)
            );

            inputScrollView.Scrolled
                .Subscribe(isScrolled => dropShadow.Hidden = !isScrolled)
                .RegisterWith(this);
        }

        public ProfileView(IntPtr ptr) : base(ptr)
        {
        }

        public nfloat ModalWidth => 537;

        /// <summary>
        /// The base handler runs first, then focus is cleared, so a click on empty space ends text
        /// editing in the inputs.
        /// </summary>
        public override void MouseDown(AppKit.NSEvent theEvent)
        {
            base.MouseDown(theEvent);

            Inputs.LoseInputFocus();
        }
    }
}
