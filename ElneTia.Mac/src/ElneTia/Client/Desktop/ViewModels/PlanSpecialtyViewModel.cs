/*
 * Holds one specialty's name, description, specialty kind and category id as bindable properties,
 * each raising a change only when its value differs.
 */
using ReactiveUI;
using ElneTia.Interfaces.Enum;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One specialty plan category on the specialty phase screen.
    /// </summary>
    public class PlanSpecialtyViewModel : ViewModel
    {
        string _name;
        string _description;
        PlanCategorySpecialty _specialty;
        /// <summary>
        /// Pairs with PlanSpecialtiesViewModel.NavigateToSpecialty, whose parameter is a category
        /// id.
        /// </summary>
        int _categoryId;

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

        public int CategoryId
        {
            get { return _categoryId; }
            set { this.RaiseAndSetIfChanged(ref _categoryId, value); }
        }
    }
}
