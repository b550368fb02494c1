/*
 * Holds the selected interval as a ReactiveUI property that notifies observers only when the value
 * changes.
 */
using ReactiveUI;
using ElneTia.Client.Desktop.Models;

namespace ElneTia.Mac.ViewControllers
{
  public class SelectedModel : ReactiveObject
  {
    IntervalModel _selectedInterval;
    public IntervalModel SelectedInterval
    {
      get => _selectedInterval;
      set => this.RaiseAndSetIfChanged(ref _selectedInterval, value);
    }
  }
}
