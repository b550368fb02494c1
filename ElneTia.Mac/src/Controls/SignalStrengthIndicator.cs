/*
 * Shows a painted signal-strength bars icon with a SIGNAL caption to its right, both centered
 * vertically and kept within the view's height. Setting SignalStrength to a new value marks only
 * the icon for redraw; the draw callback reads the property when it paints.
 */
using CoreGraphics;
using AppKit;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class SignalStrengthIndicator : View
    {
        private readonly View _icon;
        private SignalStrength5Bars _signalStrength;

        public SignalStrengthIndicator()
        {
            var label = new TextBlock
            {
                FontSize = 12,
				StringValue = "SIGNAL",
				TextColor = Colors.GreyLight,
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            // Nominal 36 by 36 icon; its drawing scales with the actual height.
            _icon = new PaintedView(DrawIcon, new CGSize(36, 36)) { TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(_icon);
            AddSubview(label);

            this.AddConstraints(
                _icon.WithSameCenterY(this),
                _icon.WithSameLeft(this),
                _icon.Top().GreaterThanOrEqualTo(0).TopOf(this),
                _icon.Bottom().LessThanOrEqualTo(0).BottomOf(this)
            );
            
            // The caption follows the icon after 4 points and its right edge fixes the view's
            // right edge.
            this.AddConstraints(
                label.WithSameCenterY(this),
                label.ToRightOf(_icon, 4),
                label.WithSameRight(this),
                label.Top().GreaterThanOrEqualTo(0).TopOf(this),
                label.Bottom().LessThanOrEqualTo(0).BottomOf(this)
                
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
            // Scale is height over 50, so at the nominal 36-point height the bars draw at 0.72.
            Icons.DrawSignalStrengthIcon(bounds.Height / 50, SignalStrength, UIColor.FromByteRGBA(28, 117, 187, 255), UIColor.FromByteRGBA(204, 204, 204, 255));
        }
    }
}
