/*
 * Holds a calendar note's fields as change-notifying properties for binding, plus one command that
 * opens the note's page on the online calendar.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A calendar note shown in the modal: its style, title and text.
    /// </summary>
    public class AnnotationViewModel : ViewModel
    {
        public AnnotationViewModel(IAccessor accessor) : base(accessor)
        {
            // Id is read when the command runs, not when it is built, so the path uses the Id held
            // at that moment; an Id of 42 opens the calendar at "annotations/42".
            OpenOnlineCommand = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenCalendar($"annotations/{Id}"));
        }

        int _id;

        public int Id
        {
            get { return _id; }
            set { this.RaiseAndSetIfChanged(ref _id, value); }
        }

        int _styleIndex;

        public int StyleIndex
        {
            get { return _styleIndex; }
            set { this.RaiseAndSetIfChanged(ref _styleIndex, value); }
        }

        string _title;

        public string Title
        {
            get { return _title; }
            set { this.RaiseAndSetIfChanged(ref _title, value); }
        }

        string _text;

        public string Text
        {
            get { return _text; }
            set { this.RaiseAndSetIfChanged(ref _text, value); }
        }

        public ReactiveCommand<Unit, Unit> OpenOnlineCommand { get; }
    }
}
