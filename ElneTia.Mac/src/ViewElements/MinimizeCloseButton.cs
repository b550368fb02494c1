/*
 * A fixed-size button that paints a background fill, a divider on its right edge, and an icon. The
 * icon is a close glyph until PlayerState leaves NotStarted and a hamburger menu afterwards.
 */
using AppKit;
using CoreGraphics;
using CoreAnimation;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Client.Desktop.ViewModels;

namespace ElneTia.Mac.ViewElements
{
	public class MinimizeCloseButton : Button
	{
		bool _workoutHasBeenStarted;

		PlayerState _playerState;

		NSColor _backgroundColor = Colors.Black;

		public MinimizeCloseButton() : base(false, false)
		{
			// Painters are registered only for the Normal and MouseOver states.
			SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
			SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
		}

		public PlayerState PlayerState
		{
			get
			{
				return _playerState;
			}
			set
			{
				if (_playerState != value)
				{
					_playerState = value;
					// Any state other than NotStarted counts as started, so a later state keeps
					// the hamburger icon.
					_workoutHasBeenStarted = value != PlayerState.NotStarted;
					NeedsDisplay = true;
				}
			}
		}

		/// <summary>
		/// Write-only; the new colour is used at the next Normal-state draw.
		/// </summary>
		public NSColor DefaultBackgroundColor
		{
			set
			{
				_backgroundColor = value;
				NeedsDisplay = true;
			}
		}

		public override CGSize IntrinsicContentSize
		{
			get
			{
				return new CGSize(54, 43);
			}
		}

		void Draw(CGRect bounds, ControlState state)
		{
			// On hover the button fills grey, which overrides any custom background colour.
			if (state == ControlState.MouseOver)
			{
				Colors.Grey.SetFill();
			}
			else
			{
				_backgroundColor.SetFill();
			}
			UIBezierPath.FromRect(bounds).Fill();

			// The divider sits on the last pixel column, for example at x = 53 for the 54-point
			// intrinsic width.
			Shapes.DrawVerticalLine(new CGPoint(bounds.Width-1, 0), Colors.CharcoalLight, bounds.Height);

			if (_workoutHasBeenStarted)
			{
				Icons.DrawHamburgerMenu(new CGPoint(18, 14));
			}
			else
			{
				Icons.DrawIconClose(Colors.White, new CGPoint(18, 14), 0.35f);
			}
		}
	}
}
