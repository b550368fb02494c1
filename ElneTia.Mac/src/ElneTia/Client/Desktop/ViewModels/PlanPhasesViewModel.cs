/*
 * Offers three navigation commands, each passing this view model as the origin to the navigation
 * given at construction. The base and build commands open a phase by its name, while the specialty
 * command opens a separate specialties screen.
 */
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Navigation;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The three plan phases to pick from.
    /// </summary>
    public class PlanPhasesViewModel : ViewModel
    {
        public PlanPhasesViewModel(IAccessor accessor, IPlanPhasesNavigation navigation) : base(accessor)
        {
            // The phase names "BASE" and "BUILD" are the same Phase values PlanViewModel compares
            // against when it builds its header.
            NavigateToBasePhase = ReactiveCommand.CreateFromTask(() => navigation.NavigateToPhaseAsync(this, "BASE"));
            NavigateToBuildPhase = ReactiveCommand.CreateFromTask(() => navigation.NavigateToPhaseAsync(this, "BUILD"));
            NavigateToSpecialtyPhase = ReactiveCommand.CreateFromTask(() => navigation.NavigateToSpecialtiesAsync(this));
        }

        public ReactiveCommand<Unit, Unit> NavigateToBasePhase { get; }

        public ReactiveCommand<Unit, Unit> NavigateToBuildPhase { get; }

        public ReactiveCommand<Unit, Unit> NavigateToSpecialtyPhase { get; }
    }
}
