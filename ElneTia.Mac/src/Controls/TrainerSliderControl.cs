/*
 * Shows an integer Value between MinValue and MaxValue, followed by an optional suffix, as text on
 * the button and keeps it in step with the slider's Percentage.
 */
using System;
using AppKit;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class TrainerSliderControl : RideSliderControl
	{
		#region Private Properties

		private readonly TextBlock _text = new TextBlock
		{
			FontSize = 12,
			TextColor = Colors.White,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		private int _value;

		#endregion

		#region Properties
		protected int MinValue { get; }

		protected int MaxValue { get; }

		protected string Suffix { get; }

		public int Value
		{
			get { return _value; }
			set
			{
				if (_value == value)
					return;

				_value = value;
				// A null Suffix prints as nothing.
				_text.StringValue = $"{_value}{Suffix}";
				// With MinValue 50 and MaxValue 150, a Value of 100 gives 0.5. The resulting
				// OnPercentageChanged computes 100 again, which the equality check above ignores.
				Percentage = (float)(value - MinValue)/(MaxValue - MinValue);
				OnPropertyChanged(nameof(Value));
			}
		}

		#endregion

		#region Constructors

		public TrainerSliderControl(int minValue = 0, int maxValue = 100, string suffix = null)
		{
			MaxValue = maxValue;
			MinValue = minValue;
			Suffix = suffix;

			_text.StringValue = $"{MinValue}{Suffix}";
			AddSubview(_text);

			this.AddConstraints(_text.WithSameCenterX(this),
				_text.WithSameCenterY(this).WithMultiplier(0.9f));
		}
		#endregion

		#region Overrides

		protected override void OnPercentageChanged()
		{
			base.OnPercentageChanged();
			// Rounds the slider position to the nearest whole value; 0.375 across a range of 0 to
			// 400 gives 150.
			Value = (int)Math.Round(Percentage * (MaxValue - MinValue) + MinValue);
		}

		#endregion
	}
}
