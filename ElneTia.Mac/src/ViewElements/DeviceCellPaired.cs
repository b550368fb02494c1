/*
 * A clickable tile for a paired device: a large name, a row of stat readouts, a "no data" row with
 * a spinner, a green hover overlay and a "Device Settings" caption, all laid out with constraints.
 * The painters for the Normal, MouseOver and Pressed states all call Draw. Draw paints the
 * background and the sensor and network icons, and also decides which subviews are visible. So
 * visibility set from CurrentDeviceState or the hover state takes effect only when the cell
 * repaints.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Mac.ViewElements
{
	public class DeviceCellPaired : ElneTia.Mac.Controls.Base.Button
	{
		/// <summary>
		/// Covers the whole cell (see the SameAs constraint) with a green 80%-alpha rectangle. Draw
		/// shows it only in the MouseOver and Pressed states.
		/// </summary>
		private readonly ElneTia.Mac.Controls.Base.View _hoverView;
		private readonly TextBlock _deviceSettings;
		private readonly HorizontalStackView _noDataView;
		private readonly HorizontalStackView _statsGroup;
		private DeviceState _currentDeviceState;
		
		public DeviceCellPaired() : base(false, false)
		{
			_hoverView = new PaintedView(r => Shapes.DrawRectangle(r, Colors.Green.ColorWithAlpha(0.8f), null, 1)) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };

			_deviceSettings = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 16,
				Hidden = true,
				StringValue = "Device Settings",
				
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			// This row and _statsGroup get the same constraints, centered 20 points below
			// DeviceName. They occupy one spot, and Draw keeps exactly one of them hidden.
			_noDataView = new HorizontalStackView(4, true)
			{ TranslatesAutoresizingMaskIntoConstraints = false };
			// CollapseHiddens is set here, and every *Hidden property calls Refresh on this row
			// after changing a stat's Hidden flag, so the row is laid out again.
			_statsGroup = new HorizontalStackView(4, false)
			{ CollapseHiddens = true, TranslatesAutoresizingMaskIntoConstraints = false };

			DeviceName = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 24,
				TextColor = Colors.White, 
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			Speed = new DeviceStat("SPEED");
			Cadence = new DeviceStat("CADENCE");
			Power = new DeviceStat("WATTS");
			HeartRate = new DeviceStat("HEART RATE");
			SignalStrengthImage = new DeviceCellSignalStrengthIndicator();

			// Each control state passes its own state to Draw, so a single method handles all
			// three looks.
			SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
			SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
			SetPainter(r => Draw(r, ControlState.Pressed), ControlState.Pressed);

			_noDataView.AddSubviews(new LoadingSpinner(new CGSize(24, 24)), new TextBlock{FontFamily = "SanFranciscoText-Italic", FontSize = 16, StringValue = "Receiving no device data..."});
			_statsGroup.AddSubviews(Power, Speed, Cadence, HeartRate, SignalStrengthImage);

			AddSubview(DeviceName);
			AddSubview(_statsGroup);
			AddSubview(_noDataView);
			// Later AppKit subviews draw on top, so the overlay covers the name and stats, and the
			// settings caption, added last, sits above the overlay.
			AddSubview(_hoverView);
			AddSubview(_deviceSettings);

			AddConstraints(_hoverView.SameAs(this));
			AddConstraints(
				DeviceName.WithSameCenterX(this),
				DeviceName.AtTopOf(this, 106));
			AddConstraints(
				_noDataView.WithSameCenterX(this),
				_noDataView.Below(DeviceName, 20));
			AddConstraints(
				_statsGroup.WithSameCenterX(this),
				_statsGroup.Below(DeviceName, 20));

			AddConstraints(
				_deviceSettings.WithSameCenterX(this),
				_deviceSettings.AtBottomOf(this, 33));
		}

		public DeviceState CurrentDeviceState
		{
			get { return _currentDeviceState; }
			set
			{
				// Assigning the same state again does nothing; a real change only marks the cell
				// for redisplay, where Draw re-applies row visibility.
				if (_currentDeviceState != value)
				{
					_currentDeviceState = value;
					NeedsDisplay = true;
				}
			}
		}
		/// <summary>
		/// Unlike CurrentDeviceState, these setters do not request redisplay, so a new value shows
		/// up on the next draw for another reason.
		/// </summary>
		public SensorType SensorType { get; set; }
		public NetworkType NetworkType { get; set; }

		public TextBlock DeviceName { get; }
		public DeviceStat Speed { get; }
		public DeviceStat Cadence { get; }
		public DeviceStat Power { get; }
		public DeviceStat HeartRate { get; }
		public DeviceCellSignalStrengthIndicator SignalStrengthImage { get; }

		/// <summary>
		/// Each of these five properties forwards to one stat's Hidden flag and then refreshes the
		/// stats row.
		/// </summary>
		public bool CadenceHidden
		{
			get { return Cadence.Hidden; }
			set {
				Cadence.Hidden = value;
				_statsGroup.Refresh();
			}
		}
		public bool HeartRateHidden
		{
			get { return HeartRate.Hidden; }
			set {
				HeartRate.Hidden = value;
				_statsGroup.Refresh();
			}
		}
		public bool PowerHidden
		{
			get { return Power.Hidden; }
			set {
				Power.Hidden = value;
				_statsGroup.Refresh();
			}
		}
		public bool SignalStrengthImageHidden
		{
			get { return SignalStrengthImage.Hidden; }
			set {
				SignalStrengthImage.Hidden = value;
				_statsGroup.Refresh();
			}
		}
		public bool SpeedHidden
		{
			get { return Speed.Hidden; }
			set {
				Speed.Hidden = value;
				_statsGroup.Refresh();
			}
		}

		private void Draw(CGRect bounds, ControlState state)
		{
			CGContext context = UIGraphics.GetCurrentContext();

			context.SaveState();
			var outlinePath = UIBezierPath.FromRect(bounds);
			
			
			if (CurrentDeviceState != DeviceState.Active)
			{
				_statsGroup.Hidden = false;
				_noDataView.Hidden = true;
			}
			else
			{
				_statsGroup.Hidden = true;
				_noDataView.Hidden = false;
			}
			
			// When hovered or pressed, the settings caption shows only when CurrentDeviceState is
			// not Active.
			if (state == ControlState.MouseOver || state == ControlState.Pressed)
			{
				_deviceSettings.Hidden = CurrentDeviceState == DeviceState.Active;
				outlinePath.Fill();
				_hoverView.Hidden = false;
			}
			else
			{
				// In the Normal state the cell gets the grid background fill and a 3-point green
				// outline, and the overlay and caption are hidden.
				Colors.GridItemBackground.SetFill();
				outlinePath.Fill();
				_hoverView.Hidden = true;

				Colors.Green.SetStroke();
				outlinePath.LineWidth = 3;
				outlinePath.Stroke();

				_deviceSettings.Hidden = true;
			}
			context.RestoreState();

			context.SaveState();
			// Puts the sensor icon's origin 30 points left of center and 40 down; for example, a
			// 300-wide cell gives (120, 40). Each translation sits inside its own Save/Restore
			// pair, so offsets never add up.
			context.TranslateCTM(Bounds.Width/2 - 30, 40);
			DeviceCell.DrawSensorPainter(SensorType, Colors.Grey, context);
			context.RestoreState();

			context.SaveState();
			// Pins the network icon 36 points from the right edge and 10 from the top; a 300-wide
			// cell gives x = 264.
			context.TranslateCTM(Bounds.Width - 36, 10);
			DeviceCell.DrawNetworkPainter(NetworkType, Colors.Grey);
			context.RestoreState();
		}
	}
}
