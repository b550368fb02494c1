/*
 * A button whose content switches between a device-icons view and an empty-state view according to
 * ShowIcons. The chosen view is inset 20 points on each side and vertically centered. Its painters
 * fill the background grey on hover, light charcoal when selected and charcoal otherwise, with a
 * one-point black line at each side edge. The constructor registers the three painters, then calls
 * Refresh; because _showIcons starts false, this installs the empty view.
 */
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
	public class RideConnectedDevices : Button
	{
		readonly View _emptyView = new RideDeviceEmptyView { TranslatesAutoresizingMaskIntoConstraints = false };
		bool _showIcons;

		public RideConnectedDevices() : base(false, false)
		{
			SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
			SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
			SetPainter(r => Draw(r, ControlState.Selected), ControlState.Selected);

			Refresh();
		}

		public RideDeviceIconsView Icons { get; } = new RideDeviceIconsView { TranslatesAutoresizingMaskIntoConstraints = false };

		public bool ShowIcons {
			get { return _showIcons; }
			set {
				// The equality guard keeps a repeated assignment from running Refresh again and
				// adding another set of constraints for a view that is already shown.
				if (_showIcons != value) {
					_showIcons = value;
					Refresh();
				}
			}
		}

		void Refresh()
		{
			// The cast gives both branches of the conditional a common NSView type.
			var v = ShowIcons ? (AppKit.NSView) Icons : _emptyView;
			if (ShowIcons) 
				_emptyView.RemoveFromSuperview();
			else 
				Icons.RemoveFromSuperview();
			
			AddSubview(v);

			// These constraints are added on every swap. The view just removed from the hierarchy
			// drops its own constraints in AppKit, so only the shown view stays constrained.
			this.AddConstraints(new[] {
				v.AtLeftOf(this, 20), 
				v.WithSameCenterY(this), 
				v.AtRightOf(this, 20),
			});
		}

		static void Draw(CGRect bounds, ControlState state)
		{
			var currentContext = UIGraphics.GetCurrentContext();
			currentContext.SaveState();

			// Background Drawing
			if (state == ControlState.MouseOver) 
				Colors.Grey.SetFill();
			else if (state == ControlState.Selected)
				Colors.CharcoalLight.SetFill();
			else
				Colors.Charcoal.SetFill();
			UIBezierPath.FromRect(bounds).Fill();

			Shapes.DrawVerticalLine(bounds.Location, Colors.Black, bounds.Height, 1);
			// The right-hand line is drawn at x = width - 1 so that its one-point width stays
			// inside the bounds; for a 200-point button it is drawn at x = 199.
			Shapes.DrawVerticalLine(new CGPoint(bounds.Width - 1, 0), Colors.Black, bounds.Height, 1);

			currentContext.RestoreState();
		}
	}
}
