using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Navigation;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The specialty phase screen: one button a specialty category.
    /// </summary>
    public class PlanSpecialtiesViewModel : ViewModel
    {
        IEnumerable<PlanSpecialtyViewModel> _specialties = new PlanSpecialtyViewModel[0];

        public PlanSpecialtiesViewModel(IAccessor accessor, IPlanSpecialtiesNavigation navigation) : base(accessor)
        {
            NavigateToSpecialty = ReactiveCommand.CreateFromTask<int>(categoryId => navigation.NavigateToSpecialtyAsync(this, categoryId));
        }

        public IEnumerable<PlanSpecialtyViewModel> Specialties
        {
            get { return _specialties; }
            set { this.RaiseAndSetIfChanged(ref _specialties, value); }
        }

        /// <summary>
        /// Takes the id of the category to show.
        /// </summary>
        public ReactiveCommand<int, Unit> NavigateToSpecialty { get; }
    }
}
