using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One plan category's screen: its sub-categories with their plans.
    /// </summary>
    public class PlanCategoryPlansViewModel : ViewModel
    {
        string _name;
        string _description;
        PlanCategorySpecialty _specialty;
        IEnumerable<PlanCategoryViewModel> _categories = new PlanCategoryViewModel[0];

        public PlanCategoryPlansViewModel(IAccessor accessor) : base(accessor)
        {
            // The plan is read through the plan service, which comes with its own issue.
            NavigateToPlanView = ReactiveCommand.Create<int>(planId => throw new NotImplementedException("Showing a plan needs the plan service."));
        }

        public string Name
        {
            get { return _name; }
            set { this.RaiseAndSetIfChanged(ref _name, value); }
        }

        public string Description
        {
            get { return _description; }
            set { this.RaiseAndSetIfChanged(ref _description, value); }
        }

        public PlanCategorySpecialty Specialty
        {
            get { return _specialty; }
            set { this.RaiseAndSetIfChanged(ref _specialty, value); }
        }

        public IEnumerable<PlanCategoryViewModel> Categories
        {
            get { return _categories; }
            set { this.RaiseAndSetIfChanged(ref _categories, value); }
        }

        /// <summary>
        /// Takes the id of the plan to show.
        /// </summary>
        public ReactiveCommand<int, Unit> NavigateToPlanView { get; }
    }
}
