/*
 * Lists plan specialties as buttons, one per entry in the view model's Specialties. A click on a
 * button runs NavigateToSpecialty with that entry's category id. The close button takes this view
 * model out of the Plans region and adds a PlanPhasesViewModel in its place.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class PlanSpecialtiesViewController : ViewController<PlanSpecialtiesView, PlanSpecialtiesViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// WhenAnyValue also emits the current value when subscribed, so the buttons are built
			// once at load and rebuilt on every later change.
			ViewModel.WhenAnyValue(vm => vm.Specialties).Subscribe(LoadSpecialties).RegisterWith(this);

			Observable.FromEventPattern(ev => View.CloseButton.Activated += ev, ev => View.CloseButton.Activated -= ev)
					  .Subscribe(_ => {
						  ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Plans, ViewModel);
						  ViewModel.Accessor.Get<IPresentationEngine>().Add<PlanPhasesViewModel>(RegionNames.Plans);
					  })
					  .RegisterWith(this);
		}

		private void LoadSpecialties(IEnumerable<PlanSpecialtyViewModel> specialties)
		{
			// Clearing first keeps a rebuild from leaving the old buttons next to the new ones.
			View.ClearSpecialties();
			foreach (var item in ViewModel.Specialties)
			{
				var button = View.AddSpecialtyButton();
				button.Name.StringValue = item.Name;
				button.SpecialtyDescription.StringValue = item.Description;
				button.SpecialtyType = item.Specialty;

                // The loop variable is scoped to each pass of foreach, so every button's handler
                // captures its own item and category id.
                Observable.FromEventPattern(ev => button.Activated += ev, ev => button.Activated -= ev)
                          .Subscribe(_ => ViewModel.NavigateToSpecialty.ExecuteCommand(item.CategoryId))
                          .RegisterWith(this);
			}
		}
	}
}
