/*
 * Modal support screen that stacks a header, a content area and a footer, each spanning the same
 * horizontal band (60 points in on the left, 30 on the right), and reports a modal width of 680.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class SupportView : View, IModalView
    {
        public Subject<bool> Shown { get; } = new Subject<bool>();

        public SupportViewHeader Header { get; } = new SupportViewHeader {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public SupportViewContent Content { get; } = new SupportViewContent {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public SupportViewFooter Footer { get; } = new SupportViewFooter {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public SupportView()
        {
            AddSubview(Header);
            AddSubview(Content);
            AddSubview(Footer);

            AddConstraints(
                Header.AtLeftOf(this, 60),
                Header.AtTopOf(this, 30),
                Header.AtRightOf(this, 30)
            );

            AddConstraints(
                Content.WithSameLeft(Header),
                Content.Below(Header, 30),
                Content.WithSameRight(Header)
            );

            // The footer stays 30 points above the bottom, while its top only has to be at or
            // below the content's bottom, so extra height opens a gap above the footer instead of
            // stretching the content.
            AddConstraints(
                Footer.WithSameLeft(Header),
                Footer.Top().GreaterThanOrEqualTo(0).BottomOf(Content),
                Footer.WithSameRight(Header),
                Footer.AtBottomOf(this, 30)
            );
        }

        public nfloat ModalWidth => 680;
    }
}
