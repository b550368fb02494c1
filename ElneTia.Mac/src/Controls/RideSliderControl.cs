/*
 * Base for buttons that, when activated, open a vertical slider just above themselves and expose
 * its position as Percentage, from 0 to 1. The slider lives in an overlay view that is added to
 * the window's content view on first open and removed when the control leaves its window. While
 * the overlay is visible the button is painted as Selected. Subclasses react to changes through
 * OnPercentageChanged.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public abstract class RideSliderControl : Button
	{
		#region Private Constants

		private readonly OverlayView _overlayView = new OverlayView(true)
		{
			Hidden = true,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		private readonly SliderPanel _sliderPanel;
		/// <summary>
		/// Set once the overlay and its constraints are in the window's content view, so they are
		/// added only once per window.
		/// </summary>
		private bool _isOverlayInWindow;
		private float _percentage;

		#endregion

		#region Constructors

		protected RideSliderControl() : base(false)
		{
			_sliderPanel = new SliderPanel(this)
			{
				BackgroundColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			_overlayView.AddSubview(_sliderPanel);
			_overlayView.HiddenChanged.Subscribe(hidden => ControlState = hidden ? ControlState.Normal : ControlState.Selected);

			SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
			SetPainter(r => Draw(r, ControlState.Selected), ControlState.Selected);
			SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);

			Activated += (s, e) => ToggleOpenClosed();
		}

		#endregion

		#region Properties
		public float Percentage
		{
			get { return _percentage; }
			set
			{
				SetPercentage(value);
				// Refresh moves the ball and feeds its position back into SetPercentage. For a
				// value within 0 to 1 the same percentage comes back, and the Almost check skips
				// it, so notifications fire once.
				_sliderPanel.Refresh();
			}
		}

		private void SetPercentage(float value)
		{
			if (!_percentage.Almost(value))
			{
				_percentage = value;
				OnPercentageChanged();
				OnPropertyChanged(nameof(Percentage));
			}
		}

		public override bool Hidden
		{
			get { return base.Hidden; }
			set
			{
				base.Hidden = value;
				// Both hiding and showing pass forceClose, which closes an open overlay and never
				// opens one.
				ToggleOpenClosed(true);
			}
		}
		#endregion

		#region Virtual Methods

		protected virtual void OnPercentageChanged() { }

		#endregion

		#region Overrides

		public override void ViewDidMoveToWindow()
		{
			base.ViewDidMoveToWindow();
			// Clearing the flag here makes the next open add the overlay and its constraints to
			// the new window.
			if(Window?.ContentView == null && _isOverlayInWindow)
			{
				_overlayView.RemoveFromSuperview();
				_isOverlayInWindow = false;
			}
		}

		#endregion

		#region Methods

		public void ToggleOpenClosed(bool forceClose = false)
		{
			if(!_overlayView.Hidden)
			{
				_overlayView.Hidden = true;
				return;
			}

			if(!forceClose)
			{
				if(!_isOverlayInWindow)
				{
					_overlayView.Hidden = true;
					// Window is dereferenced directly, so opening requires the control to be in a
					// window.
					var contentView = Window.ContentView;
					// The overlay is placed below the content view's existing subviews and fills
					// it. The panel is pinned to the button's left and right edges, directly above
					// it, 120 points tall.
					contentView.AddSubview(_overlayView, NSWindowOrderingMode.Below, null);
					contentView.AddConstraints(_overlayView.SameAs(contentView, 0));
					contentView.AddConstraints(_sliderPanel.WithSameLeft(this),
						_sliderPanel.WithSameRight(this),
						_sliderPanel.Above(this, 0),
						_sliderPanel.Height().EqualTo(120));
					_isOverlayInWindow = true;
				}
				_overlayView.Hidden = false;
			}
		}

		protected virtual void Draw(CGRect bounds, ControlState state)
		{
			if(state == ControlState.MouseOver || state == ControlState.Pressed || state == ControlState.Selected)
			{
				Colors.Grey.SetFill();
			}
			else
			{
				Colors.Black.SetFill();
			}
			UIBezierPath.FromRect(bounds).Fill();
		}
		#endregion

		#region Nested Types

		public class SliderPanel : View
		{
			#region Private Constants

			private const float BarHeight = 80.0f;
			private const float UnitHeight = 0.8f;

			private readonly NSLayoutConstraint _ballConstraint;
			private readonly RideSliderControl _control;

			#endregion

			#region Constructors

			public SliderPanel(RideSliderControl control)
			{
				Bar = new PaintedView(r => Shapes.DrawRectangle(r, Colors.Black)) { TranslatesAutoresizingMaskIntoConstraints = false };
				Ball = new PaintedView(r => Shapes.DrawIconOvalClosed(r, Colors.White)) { TranslatesAutoresizingMaskIntoConstraints = false };

				if(control == null) throw new ArgumentNullException(nameof(control));
				_control = control;
				CapturesMouse = true;

				AddSubview(Bar);
				AddSubview(Ball);

				this.AddConstraints(
						Bar.WithSameCenterX(this),
						Bar.WithSameCenterY(this),
						Bar.Width().EqualTo(4),
						Bar.Height().EqualTo(BarHeight)
					);

				this.AddConstraints(
					Ball.WithSameCenterX(this),
					Ball.Width().EqualTo(10),
					Ball.Height().EqualTo(0).WidthOf(Ball));

				// The ball's centre follows the bar's bottom plus this constraint's constant,
				// which is Offset and ranges from 0 to −80.
				AddConstraint(_ballConstraint = Ball.CenterY().EqualTo(0).BottomOf(Bar).ToLayoutConstraints().Single());

				Refresh();
			}

			#endregion

			#region Properties

			public View Bar { get; }
			public View Ball { get; }

			private float Offset
			{
				get { return (float) _ballConstraint.Constant; }
				set
				{
					// Offsets are clamped to the bar length at 0.8 points per percent. An Offset
					// of −40 becomes 40 / 0.8 = 50 percent, stored as 0.5.
					value = value.Clamp(-BarHeight, 0);
					if (!((float) _ballConstraint.Constant).Almost(value))
					{
						_ballConstraint.Constant = value;
						// SetPercentage is used instead of the Percentage setter, so a drag does
						// not run Refresh and set Offset again.
						_control.SetPercentage((-value / UnitHeight).Clamp(0, 100) / 100);
					}
				}
			}

			#endregion

			#region Overrides

			public override void MouseDown(NSEvent theEvent)
			{
				// The click's Y in panel coordinates is clamped to the bar frame, measured from
				// Bar.Frame.Top and shifted by −80. With Top at 20, a click at Y 60 gives 40 − 80
				// = −40, which is 50 percent.
				Offset = (float)(ConvertPointFromView(theEvent.LocationInWindow, null).Y.Clamp(Bar.Frame.Top, Bar.Frame.Bottom) - Bar.Frame.Top) - BarHeight;
			}
			public override void MouseDragged(NSEvent theEvent)
			{
				// Drags move by the event's vertical delta, and the setter's clamp stops the ball
				// at either end.
				Offset += (float) theEvent.DeltaY;
			}

			#endregion

			#region Methods

			public void Refresh()
			{
				// Inverse of the Offset mapping: 0.25 becomes −20. The constructor calls this so
				// the ball starts at the current Percentage.
				Offset = - (_control.Percentage * 100 * UnitHeight);
			}

			#endregion
		}

		#endregion
	}
}
