using ReactiveUI;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The workout text shown over the ride.
    /// </summary>
    public class TextViewModel : ViewModel
    {
        string _text;

        public string Text
        {
            get { return _text; }
            set { this.RaiseAndSetIfChanged(ref _text, value); }
        }
    }
}
