/*
 * Draws an unpaired device as a clickable button with its name, type, sensor icon and network
 * icon, plus overlays that change with device state and pointer state. The same Draw method is
 * registered as the painter for the normal, mouse-over and pressed states. Besides filling the
 * background, Draw decides whether "Pair Device", the pairing spinner row or the Cancel Pairing
 * link is visible, so these change only when the button repaints. DeviceCell supplies the state,
 * sensor and network values and triggers redraws.
 */
using CoreGraphics;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
    public class DeviceCellUnpaired : Button
    {
        private DeviceState _currentDeviceState;

        public TextBlock DeviceName { get; } = new TextBlock
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 24,
            TextColor = Colors.Grey,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public TextBlock DeviceType { get; } = new TextBlock
        {
            TextColor = Colors.Grey,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// Equal values are skipped; a new state marks the button for redraw, because overlay
        /// visibility is only recomputed inside Draw.
        /// </summary>
        public DeviceState CurrentDeviceState
        {
            get { return _currentDeviceState; }
            set
            {
                if (_currentDeviceState == value)
                    return;

                _currentDeviceState = value;
                NeedsDisplay = true;
            }
        }

        /// <summary>
        /// Setting NetworkType or SensorType does not request a redraw by itself; the new icon
        /// appears at the next repaint.
        /// </summary>
        public NetworkType NetworkType { get; set; }

        public SensorType SensorType { get; set; }

        /// <summary>
        /// Hover prompt, shown only while the pointer is over or pressing the button and the device
        /// is in the Search state.
        /// </summary>
        private readonly TextBlock _pairDevice = new TextBlock
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 16,
            Hidden = true,
            StringValue = "Pair Device",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// Holds the spinner and the "Pairing Device..." label; shown during Pairing except while
        /// hovered.
        /// </summary>
        private readonly View _pairingView = new View
        {
            Hidden = true,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// Exposed as an NSButton so DeviceCell can bind the Disconnect command to it.
        /// </summary>
        public AppKit.NSButton CancelPairing { get; } = new LinkButton
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 16,
            DefaultColor = Colors.White,
            HoverColor = Colors.White,
            PressedColor = Colors.White,
            Title = "Cancel Pairing",
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public DeviceCellUnpaired() : base(false, false)
        {
            // All three painters call Draw with their own control state.
            SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
            SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
            SetPainter(r => Draw(r, ControlState.Pressed), ControlState.Pressed);

            var pairingLabel = new TextBlock
            {
                FontFamily = "SanFranciscoText-Italic",
                FontSize = 16,
                StringValue = "Pairing Device...",
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            var pairingSpinner = new LoadingSpinner(new CGSize(24, 24), null)
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            _pairingView.AddSubview(pairingSpinner);
            _pairingView.AddSubview(pairingLabel);

            // The spinner is pinned left and centred vertically, and the inequality constraints
            // keep it within the container's top and bottom.
            _pairingView.AddConstraints(
                pairingSpinner.WithSameLeft(_pairingView),
                pairingSpinner.WithSameCenterY(_pairingView),
                pairingSpinner.Top().GreaterThanOrEqualTo().TopOf(_pairingView),
                pairingSpinner.Bottom().LessThanOrEqualTo().BottomOf(_pairingView)
                );

            // The label sits 6 points right of the spinner and sets the container's right edge, so
            // the row is as wide as the spinner plus 6 plus the label.
            _pairingView.AddConstraints(
                pairingLabel.ToRightOf(pairingSpinner, 6),
                pairingLabel.WithSameRight(_pairingView),
                pairingLabel.WithSameCenterY(_pairingView),
                pairingLabel.Top().GreaterThanOrEqualTo().TopOf(_pairingView),
                pairingLabel.Bottom().LessThanOrEqualTo().BottomOf(_pairingView)
                );

            AddSubview(DeviceName);
            AddSubview(DeviceType);
            AddSubview(_pairDevice);
            AddSubview(_pairingView);
            AddSubview(CancelPairing);

            // The text is stacked down the centre: the name 132 points from the top, the type 2
            // points below it, and "Pair Device" 2 points below that.
            this.AddConstraints(
                DeviceName.WithSameCenterX(this),
                DeviceName.AtTopOf(this, 132));

            this.AddConstraints(
                DeviceType.WithSameCenterX(this),
                DeviceType.Below(DeviceName, 2));

            this.AddConstraints(
                _pairDevice.WithSameCenterX(this),
                _pairDevice.Below(DeviceType, 2));

            // The pairing row shares the "Pair Device" top and Cancel Pairing is centred on that
            // row, so all three use the same slot and visibility picks which one shows.
            this.AddConstraints(
                _pairingView.WithSameCenterX(this),
                _pairingView.WithSameTop(_pairDevice));

            this.AddConstraints(
                CancelPairing.WithSameCenterX(this),
                CancelPairing.WithSameCenterY(_pairingView));

        }

        private void Draw(CGRect bounds, ControlState state)
        {

            var ctx = UIGraphics.GetCurrentContext();
            ctx.SaveState();
            // Sets the pairing row visible only in Pairing; the mouse-over branch below may hide
            // it again.
            _pairingView.Hidden = CurrentDeviceState != DeviceState.Pairing;

            // Tracing the cases: mouse-over in Search shows "Pair Device" and hides Cancel
            // Pairing. Mouse-over in Pairing hides "Pair Device" and the spinner row and shows
            // Cancel Pairing. Pressed always hides Cancel Pairing. Normal hides both the prompt
            // and the link.
            if (state == ControlState.MouseOver || state == ControlState.Pressed)
            {
                Colors.GridItemBackgroundHover.SetFill();
                _pairDevice.Hidden = CurrentDeviceState != DeviceState.Search;

                if (state != ControlState.MouseOver)
                {
                    CancelPairing.Hidden = true;
                }
                else
                {
                    CancelPairing.Hidden = !_pairDevice.Hidden;
                    _pairingView.Hidden = true;
                }
            }
            else
            {
                Colors.GridItemBackground.SetFill();
                _pairDevice.Hidden = true;
                CancelPairing.Hidden = true;
            }

            // Fills the whole rect between SaveState and RestoreState, so the fill colour does not
            // leak into the icon drawing.
            UIBezierPath.FromRect(bounds).Fill();
            ctx.RestoreState();
            
            ctx.SaveState();
            // Places the sensor icon 30 points left of the horizontal centre and 60 points up from
            // the origin.
            ctx.TranslateCTM(Bounds.Width / 2 - 30, 60);
            DeviceCell.DrawSensorPainter(SensorType, Colors.Grey, ctx);
            ctx.RestoreState();

            ctx.SaveState();
            // Places the network icon 36 points in from the right edge and 10 points from the
            // origin.
            ctx.TranslateCTM(Bounds.Width - 36, 10);
            DeviceCell.DrawNetworkPainter(NetworkType, Colors.Grey);
            ctx.RestoreState();
        }


    }
}
