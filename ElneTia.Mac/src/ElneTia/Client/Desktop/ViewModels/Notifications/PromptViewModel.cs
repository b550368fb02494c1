/*
 * Holds a prompt's title, message and four colored buttons as bindable properties, with each
 * button made of a text and a command. Every setter goes through RaiseAndSetIfChanged, so a bound
 * view hears of a change only when the value really differs. Nothing in the class links a text to
 * its command. Whoever shows the prompt sets the text and command of each button it wants, and
 * leaves the others at their null defaults.
 */
using System.Windows.Input;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// A prompt with a title, a message and up to four buttons; a button shows when it has a text and runs its command.
    /// </summary>
    public class PromptViewModel : ViewModel
    {
        /// <summary>
        /// Only passes the accessor to the base class; the whole content is set afterwards through
        /// the properties.
        /// </summary>
        public PromptViewModel(IAccessor accessor) : base(accessor)
        {
        }

        string _title;

        public string Title
        {
            get { return _title; }
            set { this.RaiseAndSetIfChanged(ref _title, value); }
        }

        string _message;

        public string Message
        {
            get { return _message; }
            set { this.RaiseAndSetIfChanged(ref _message, value); }
        }

        /// <summary>
        /// The blue, gray, green and red texts pair by color with BlueClick, GrayClick, GreenClick
        /// and RedClick below.
        /// </summary>
        string _blueButtonText;

        public string BlueButtonText
        {
            get { return _blueButtonText; }
            set { this.RaiseAndSetIfChanged(ref _blueButtonText, value); }
        }

        string _grayButtonText;

        public string GrayButtonText
        {
            get { return _grayButtonText; }
            set { this.RaiseAndSetIfChanged(ref _grayButtonText, value); }
        }

        string _greenButtonText;

        public string GreenButtonText
        {
            get { return _greenButtonText; }
            set { this.RaiseAndSetIfChanged(ref _greenButtonText, value); }
        }

        string _redButtonText;

        public string RedButtonText
        {
            get { return _redButtonText; }
            set { this.RaiseAndSetIfChanged(ref _redButtonText, value); }
        }

        /// <summary>
        /// Typed as the plain ICommand rather than a ReactiveCommand, so each prompt may be given
        /// any command implementation.
        /// </summary>
        ICommand _blueClick;

        public ICommand BlueClick
        {
            get { return _blueClick; }
            set { this.RaiseAndSetIfChanged(ref _blueClick, value); }
        }

        ICommand _grayClick;

        public ICommand GrayClick
        {
            get { return _grayClick; }
            set { this.RaiseAndSetIfChanged(ref _grayClick, value); }
        }

        ICommand _greenClick;

        public ICommand GreenClick
        {
            get { return _greenClick; }
            set { this.RaiseAndSetIfChanged(ref _greenClick, value); }
        }

        ICommand _redClick;

        public ICommand RedClick
        {
            get { return _redClick; }
            set { this.RaiseAndSetIfChanged(ref _redClick, value); }
        }
    }
}
