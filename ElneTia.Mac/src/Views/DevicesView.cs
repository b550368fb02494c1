/*
 * Builds the devices screen out of Auto Layout constraints. From top to bottom it holds a title
 * with a status header on its right, a scrolling collection of device cells, a slot for virtual
 * power content that fills the space down to a 97-point footer, and the footer itself. A 10-point
 * gradient lies over the top edge of the scroll view and shows only while the scroll view reports
 * that it is scrolled. VirtualPowerContent keeps at most one child in the slot, and
 * DeviceStatusHeader and DevicesFooterView are the rows used at the top and bottom.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class DevicesView : View
    {
        #region Properties
        public DeviceStatusHeader StatusHeader { get; } = new DeviceStatusHeader { TranslatesAutoresizingMaskIntoConstraints = false };
        public DevicesFooterView Footer { get; } = new DevicesFooterView { TranslatesAutoresizingMaskIntoConstraints = false };
        public DeviceCellCollection DeviceCellCollection { get; } = new DeviceCellCollection { TranslatesAutoresizingMaskIntoConstraints = false };
        public ScrollView ScrollView { get; } = new ScrollView(false)
        {
            BackgroundColor = Colors.Charcoal,
            VerticalScroller = new ScrollBarDark { SlotInsets = new NSEdgeInsets(1, 3, 5, 3) },
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// These four views are not added as subviews here; they reach the screen when one of them
        /// is assigned to VirtualPowerContent.
        /// </summary>
        public VirtualPowerCollapsedView VirtualPowerCollapsed { get; } = new VirtualPowerCollapsedView { TranslatesAutoresizingMaskIntoConstraints = false };
        public VirtualPowerExpandedView VirtualPowerExpanded { get; } = new VirtualPowerExpandedView { TranslatesAutoresizingMaskIntoConstraints = false };
        public VirtualPowerSearchingView VirtualPowerSearching { get; } = new VirtualPowerSearchingView { TranslatesAutoresizingMaskIntoConstraints = false };
        public VirtualPowerConnectedView VirtualPowerConnected { get; } = new VirtualPowerConnectedView { TranslatesAutoresizingMaskIntoConstraints = false };
        /// <summary>
        /// Container behind VirtualPowerContent; the setter keeps it to zero or one child.
        /// </summary>
        private readonly View _virtualPowerView = new View { TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// Centred on the whole view and added before ScrollView, so later subviews draw over it
        /// where they overlap.
        /// </summary>
        public NSView EmptyView { get; } = new TextBlock
        {
            Alignment = NSTextAlignment.Center,
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 26,
            StringValue = "No Devices Found",
            TextColor = Colors.Grey,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public TextBlock Title { get; } = new TextBlock
        {
            FontFamily = "BebasNeueBold",
            FontSize = 48,
            StringValue = "Devices",
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        #endregion

        public DevicesView()
        {
            BackgroundColor = Colors.Charcoal;

            // The collection has to be the document view before the constraints below refer to
            // ContentView, because the constraints need the two views in one hierarchy. Only left,
            // top and right are pinned, so the width tracks the visible area and the height is
            // left to the collection, which lets it grow past the visible area and scroll.
            ScrollView.DocumentView = DeviceCellCollection;

            ScrollView.AddConstraints(
                DeviceCellCollection.WithSameLeft(ScrollView.ContentView),
                DeviceCellCollection.WithSameTop(ScrollView.ContentView),
                DeviceCellCollection.WithSameRight(ScrollView.ContentView)
            );

            // Starts hidden; the subscription below shows it.
            var dropShadow = new PaintedView(r => r.DrawVerticalGradient(Colors.Black))
            {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            // Scrolled true shows the shadow and false hides it.
            ScrollView.Scrolled.Subscribe(isScrolled => dropShadow.Hidden = !isScrolled).RegisterWith(this);

            AddSubview(Title);
            AddSubview(StatusHeader);
            AddSubview(EmptyView);
            AddSubview(ScrollView);
            AddSubview(_virtualPowerView);
            AddSubview(Footer);
            // Added last so the shadow draws above the top of the scroll view it overlaps.
            AddSubview(dropShadow);

            AddConstraints(
                EmptyView.WithSameCenterX(this),
                EmptyView.WithSameCenterY(this)
            );

            AddConstraints
            (
                Title.AtLeftOf(this, 43),
                Title.AtTopOf(this, 26)
            );

            AddConstraints
            (
                StatusHeader.AtRightOf(this, 30),
                StatusHeader.WithSameCenterY(Title)
            );

            // No bottom or height is set for the scroll view here; its lower edge is where the
            // virtual power slot begins.
            AddConstraints
            (
                ScrollView.AtLeftOf(this, 45),
                ScrollView.Below(Title, 14),
                ScrollView.AtRightOf(this, 27)
            );

            // The slot is sandwiched with zero gaps between the scroll view and the footer, so it
            // takes whatever height is left between them.
            AddConstraints
            (
                _virtualPowerView.AtLeftOf(this, 43),
                _virtualPowerView.Below(ScrollView, 0),
                _virtualPowerView.AtRightOf(this, 30),
                _virtualPowerView.Above(Footer, 0)
            );

            AddConstraints
            (
                Footer.AtLeftOf(this, 43),
                Footer.WithSameBottom(this),
                Footer.AtRightOf(this, 30),
                Footer.Height().EqualTo(97)
            );

            // The shadow spans the full width, not the 45/27-point insets of the scroll view,
            // starting at the scroll view's top edge.
            AddConstraints
            (
                dropShadow.WithSameLeft(this),
                dropShadow.WithSameTop(ScrollView),
                dropShadow.WithSameRight(this),
                dropShadow.Height().EqualTo(10)
            );
        }

        public NSView VirtualPowerContent
        {
            // Returns null when the slot is empty.
            get => _virtualPowerView.Subviews.FirstOrDefault();
            set
            {
                // Assigning the view already in the slot does nothing, so it is not removed and
                // given fresh constraints.
                if (value != null && _virtualPowerView.Subviews.Contains(value))
                    return;

                // Every existing child is removed before the new one goes in, which keeps the slot
                // to a single view.
                foreach (var c in _virtualPowerView.Subviews)
                {
                    c.RemoveFromSuperview();
                }

                // Assigning null leaves the slot empty.
                if (value == null)
                    return;

                // Autoresizing is turned off so that only the SameAs constraints size the view,
                // which makes it fill the slot.
                value.TranslatesAutoresizingMaskIntoConstraints = false;
                _virtualPowerView.AddSubview(value);
                _virtualPowerView.AddConstraints(value.SameAs(_virtualPowerView));
            }
        }
    }

    /// <summary>
    /// One row, read left to right: device count, then the Bluetooth icon, label, value and help
    /// icon, then the ANT+ group in the same pattern, with 15-point spacers between the groups.
    /// </summary>
    public class DeviceStatusHeader : HorizontalStackView
    {
        #region Properties
        /// <summary>
        /// Only the colour is set here; the text of these values comes from outside this class.
        /// </summary>
        public TextBlock DeviceCountValue { get; } = new TextBlock {TextColor = Colors.Grey};
        public TextBlock AntValue { get; } = new TextBlock {TextColor = Colors.Grey};
        public View AntHelpIcon { get; } = new PaintedView(_ => Icons.DrawHelpIcon(1f, Colors.Charcoal), new CGSize(12, 12))
        {
            ToolTip = "ANT support requires an ANT+ USB dongle. Go to support.example for more info."
        };

        public TextBlock BluetoothValue { get; } = new TextBlock { TextColor = Colors.Grey};
        public View BluetoothHelpIcon { get; } = new PaintedView(_ => Icons.DrawHelpIcon(1f, Colors.Charcoal), new CGSize(12, 12))
        {
            ToolTip = "Bluetooth 4.0 required. Go to support.example for more info."
        };
        #endregion

        public DeviceStatusHeader() : base(5, true, default)
        {
            // Turned on before the subviews are added, so the stack's handling of hidden views
            // applies to every item in the row.
            CollapseHiddens = true;

            var antTitle = new TextBlock { StringValue = "ANT+" };
            var antIcon = new PaintedView(_ => Icons.DrawAntIcon(), new CGSize(22, 22));

            var bluetoothTitle = new TextBlock { StringValue = "Bluetooth" };
            var bluetoothIcon = new PaintedView(_ => Icons.DrawBluetoothIcon(), new CGSize(10, 22));

            AddSubviews
            (
                DeviceCountValue,
                new Spacer(new CGSize(15, 0)),
                bluetoothIcon,
                bluetoothTitle,
                BluetoothValue,
                BluetoothHelpIcon,
                new Spacer(new CGSize(15, 0)),
                antIcon,
                antTitle,
                AntValue,
                AntHelpIcon
            );
        }
    }

    /// <summary>
    /// Footer row with a label and a link-style button, and a 1-point line painted from the origin
    /// of the drawn rectangle across its width.
    /// </summary>
    public class DevicesFooterView : PaintedView
    {
        #region Properties
        public NSButton TroubleshootingButton { get; }
        #endregion

        public DevicesFooterView()
        {
            var dlLabel = new TextBlock
            {
                StringValue = "DON'T SEE YOUR DEVICE? GET SUPPORT HERE:"
            };

            TroubleshootingButton = new StandardButton
            {
                AttributedTitle = "TROUBLESHOOTING".ToLinkAttrString(NSUnderlineStyle.Single),
                AttributedAlternateTitle = "TROUBLESHOOTING".ToLinkAttrString(NSUnderlineStyle.Single).MutableCopy(new NSRange(0, 15), Colors.IndigoHover)
            };

            var stack = new HorizontalStackView(15)
            {
                Subviews = new NSView[]
                {
                    dlLabel,
                    TroubleshootingButton,
                    new Spacer()
                }
            };

            AddSubview(stack);

            Painter = r =>
            {
                Shapes.DrawHorizontalLine(r.Location, Colors.CharcoalLight, r.Width, 1f);
            };

            // The stack is centred vertically and inset 12 points on each side; the footer's
            // height is set by DevicesView.
            AddConstraints
            (
                stack.WithSameCenterY(this),
                stack.AtLeftOf(this, 12),
                stack.AtRightOf(this, 12)
            );
        }
    }
}
