using ReactiveUI;
using ElneTia.Client.Desktop.Models;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The summary shown for a moment after each interval; its texts are formed from Data, and a
    /// missing value shows as dashes.
    /// </summary>
    public class RideLastIntervalSummaryViewModel : ViewModel
    {
        IntervalSummaryModel _data;

        public IntervalSummaryModel Data
        {
            get { return _data; }
            set { this.RaiseAndSetIfChanged(ref _data, value); }
        }

        public string Name => Data?.Name;

        public string TimeFormatted => Data == null ? MetricPlaceholders.Dashes : Data.Duration.ToString(Data.Duration.TotalHours >= 1 ? @"h\:mm\:ss" : @"m\:ss");

        public string PowerFormatted => Format(Data?.AveragePower);

        public string TargetPowerFormatted => Format(Data?.TargetPower);

        public string HeartRateFormatted => Format(Data?.HeartRate);

        public string CadenceFormatted => Format(Data?.Cadence);

        /// <summary>
        /// Power above the target shows with a plus sign, below it with a minus sign.
        /// </summary>
        public string TargetDifferenceFormatted
        {
            get
            {
                if (Data?.AveragePower == null || Data.TargetPower == null)
                    return MetricPlaceholders.Dashes;

                var difference = Data.AveragePower.Value - Data.TargetPower.Value;
                return difference > 0 ? $"+{difference}" : difference.ToString();
            }
        }

        static string Format(int? value) => value?.ToString() ?? MetricPlaceholders.Dashes;
    }
}
