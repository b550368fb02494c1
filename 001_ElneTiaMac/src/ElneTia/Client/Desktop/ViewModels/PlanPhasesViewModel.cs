using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The three plan phases to pick from.
    /// </summary>
    public class PlanPhasesViewModel : ViewModel
    {
        public PlanPhasesViewModel(IAccessor accessor) : base(accessor)
        {
            // Each phase screen shows the plan categories read through the plan service, which
            // comes with its own issue.
            NavigateToBasePhase = ReactiveCommand.Create(() => throw new NotImplementedException("Showing the base phase needs the plan service."));
            NavigateToBuildPhase = ReactiveCommand.Create(() => throw new NotImplementedException("Showing the build phase needs the plan service."));
            NavigateToSpecialtyPhase = ReactiveCommand.Create(() => throw new NotImplementedException("Showing the specialty phase needs the plan service."));
        }

        public ReactiveCommand<Unit, Unit> NavigateToBasePhase { get; }

        public ReactiveCommand<Unit, Unit> NavigateToBuildPhase { get; }

        public ReactiveCommand<Unit, Unit> NavigateToSpecialtyPhase { get; }
    }
}
