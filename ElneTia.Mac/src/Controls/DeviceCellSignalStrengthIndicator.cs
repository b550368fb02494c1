/*
 * Shows a painted signal-strength bars icon above a bold SIGNAL caption, both centered
 * horizontally. Setting SignalStrength to a new value marks only the icon for redraw, and the
 * icon's draw callback reads the property at paint time.
 */
using CoreGraphics;
using AppKit;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class DeviceCellSignalStrengthIndicator : View
    {
        private readonly View _icon;
        private SignalStrength5Bars _signalStrength;

        public DeviceCellSignalStrengthIndicator()
        {
            var label = new TextBlock
            {
				FontFamily = "SFUIDisplay-Bold",
                FontSize = 12,
                StringValue = "SIGNAL",
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            // Nominal 29 by 29 icon; its drawing scales with the actual height.
            _icon = new PaintedView(DrawIcon, new CGSize(29, 29)){TranslatesAutoresizingMaskIntoConstraints = false};

            AddSubview(_icon);
            AddSubview(label);

            this.AddConstraints(
                _icon.WithSameCenterX(this),
                _icon.WithSameTop(this),
                _icon.Left().GreaterThanOrEqualTo(0).LeftOf(this),
                _icon.Right().LessThanOrEqualTo(0).RightOf(this)
            );
            
            // The negative gap pulls the caption 2 points up into the icon's frame; the caption's
            // bottom defines the view's bottom.
            this.AddConstraints(
                label.WithSameCenterX(this),
                label.Below(_icon, -2),
                label.WithSameBottom(this),
                label.Left().GreaterThanOrEqualTo(0).LeftOf(this),
                label.Right().LessThanOrEqualTo(0).RightOf(this)

                
            );
        }

		public SignalStrength5Bars SignalStrength
        {
			get => _signalStrength;
			set
            {
                // Equal values are ignored to skip a needless repaint.
                if (_signalStrength != value)
                {
					_signalStrength = value;
                    _icon.NeedsDisplay = true;
                }
            }
        }

        void DrawIcon(CGRect bounds)
        {
            // Scale is height over 50, so at the nominal 29-point height the bars draw at 0.58.
            Icons.DrawSignalStrengthIcon(bounds.Height / 50, SignalStrength, UIColor.FromByteRGBA(255, 255, 255, 255), UIColor.FromByteRGBA(102, 102, 102, 255));
        }
    }
}
