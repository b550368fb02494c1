using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The specialty phase screen: one button a specialty category.
    /// </summary>
    public class PlanSpecialtiesViewModel : ViewModel
    {
        IEnumerable<PlanSpecialtyViewModel> _specialties = new PlanSpecialtyViewModel[0];

        public PlanSpecialtiesViewModel(IAccessor accessor) : base(accessor)
        {
            // The category's plans are read through the plan service, which comes with its own
            // issue.
            NavigateToSpecialty = ReactiveCommand.Create<int>(categoryId => throw new NotImplementedException("Showing a specialty category needs the plan service."));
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
