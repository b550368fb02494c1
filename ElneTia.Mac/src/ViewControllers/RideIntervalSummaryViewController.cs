/*
 * Copies the last interval's name, power, cadence, heart rate, target difference, target power and
 * time into the view when Refresh is called. Nothing is bound, so values change only on each call.
 */
using System;
using System.Linq.Expressions;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class RideIntervalSummaryViewController : ViewController<RideIntervalSummaryView, RideLastIntervalSummaryViewModel>
	{
		public void Refresh()
		{
			// A Refresh arriving after disposal stops at the first failing assignment and is
			// ignored.
			try
			{
				View.NameText.StringValue = ViewModel.Name;
				View.AveragePower.Value = ViewModel.PowerFormatted;
				View.Cadence.Value = ViewModel.CadenceFormatted;
				View.HeartRate.Value = ViewModel.HeartRateFormatted;
				View.TargetDifference.Value = ViewModel.TargetDifferenceFormatted;
				View.TargetPower.Value = ViewModel.TargetPowerFormatted;
				View.TimeText.StringValue = ViewModel.TimeFormatted;
			}
			catch ( ObjectDisposedException )
			{
			}
		}
	}
}
