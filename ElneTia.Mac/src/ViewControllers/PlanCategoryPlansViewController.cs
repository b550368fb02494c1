/*
 * Builds the plan-category page. The page view model's name and description fill the header, and
 * each category view model becomes a section whose text, zone graph and plan buttons are wired
 * through three Bind overloads, chosen by view type. Plans in progressions with several plans go
 * into volume groups, while single-plan progressions and plans outside any progression become grid
 * buttons. Pressing a button navigates to that plan by id, and closing the page swaps it for the
 * phases view in the Plans region.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class PlanCategoryPlansViewController : ViewController<PlanCategoryPlansView, PlanCategoryPlansViewModel>
    {
        public PlanCategoryPlansViewController()
        {
            this.WhenAnyValue(vc => vc.ViewModel.Name).Subscribe(x => View.MainTitle.StringValue = x).RegisterWith(this);
            // A null description shows as empty text.
            this.WhenAnyValue(vc => vc.ViewModel.Description).Subscribe(x => View.Content.SubTitle.StringValue = x ?? string.Empty).RegisterWith(this);

            // Runs on the main thread because it creates views. Each emitted collection adds one
            // section per category view model.
            this.WhenAnyValue(vc => vc.ViewModel.Categories).ObserveOn(RxApp.MainThreadScheduler).Subscribe(vms =>
            {
                foreach (var vm in vms)
                    Bind(View.Content.AddCategory(), vm);
            }).RegisterWith(this);

            Observable.FromEventPattern(ev => View.CloseButton.Activated += ev, ev => View.CloseButton.Activated -= ev).Subscribe(_ =>
            {
                // The current page is removed from the Plans region before the phases view model
                // is added to it.
                ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Plans, ViewModel);
                ViewModel.Accessor.Get<IPresentationEngine>().Add<PlanPhasesViewModel>(RegionNames.Plans);
            }).RegisterWith(this);
        }

        private void Bind(PlanCategoryPlansView.PhaseCategory view, PlanCategoryViewModel viewModel)
        {
            viewModel.WhenAnyValue(vm => vm.Name).Subscribe(x => view.CategoryTitle.StringValue = x).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.ForRidersWho).Subscribe(x => view.LeftContent.ForRiders = x).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.Description).Subscribe(x => view.RightContent.Description = x).RegisterWith(this);
            // A duration of 8 shows as "8 Weeks".
            viewModel.WhenAnyValue(vm => vm.Duration).Subscribe(x => view.LeftContent.Duration.StringValue = x + " Weeks").RegisterWith(this);
            // Zone values are scaled by a tenth for the graph bars, so a zone of 7 becomes a
            // Percent of 0.7.
            viewModel.WhenAnyValue(vm => vm.EnduranceZone).Subscribe(x => view.LeftContent.Graph.Endurance.Percent = x/10f).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.SustainedPowerZone).Subscribe(x => view.LeftContent.Graph.SustainedPower.Percent = x/10f).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.ThresholdZone).Subscribe(x => view.LeftContent.Graph.Threshold.Percent = x/10f).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.V02MaxZone).Subscribe(x => view.LeftContent.Graph.Vo2Max.Percent = x/10f).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.HighPowerZone).Subscribe(x => view.LeftContent.Graph.HighPower.Percent = x/10f).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.BurstPowerZone).Subscribe(x => view.LeftContent.Graph.BurstPower.Percent = x/10f).RegisterWith(this);

            foreach (var progression in viewModel.Progressions)
            {
                // A progression with several plans gets a volume button group labelled with its
                // progression volume. A progression with exactly one plan gets a plain grid
                // button, and one with no plans adds nothing.
                if (progression.Plans.Count() > 1)
                {
                    Bind(view.RightContent.AddCategoryVolumeButtonGroup(progression.Projection.ProgressionVolume), progression);
                }
                else if (progression.Plans.Count() == 1)
                {
                    var model = progression.Plans.First();
                    Bind(view.RightContent.AddGridVolumeButton(), model);
                }
            }

            // Each plan outside any progression gets its own grid button.
            foreach (var plan in viewModel.NonProgressionPlans)
            {
                Bind(view.RightContent.AddGridVolumeButton(), plan);
            }
        }

        private void Bind(PlanCategoryPlansView.CategoryVolumeGroup view, PlanProgressionViewModel viewModel)
        {
            viewModel.WhenAnyValue(vm => vm.Projection.ProgressionVolume).Subscribe(x => view.Volume= x).RegisterWith(this);
            // Adds one button to the group for each plan in the progression.
            foreach (var plan in viewModel.Plans)
            {
                Bind(view.AddButton(), plan);
            }
        }

        private void Bind(PlanCategoryPlansView.VolumeGroupButton view, PlanSummaryViewModel viewModel)
        {
            // Specialty comes from the page view model, not from the plan, so every button shows
            // the page's current specialty.
            ViewModel.WhenAnyValue(vm => vm.Specialty).Subscribe(x => view.SpecialtyType = x).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.ShortName).Subscribe(x => view.PlanTitleString = x).RegisterWith(this);
            // F0 rounds TSS to a whole number, so 245.6 shows as 246.
            viewModel.WhenAnyValue(vm => vm.TssPerWeek).Subscribe(x => view.Tss.StringValue = x.ToString("F0")).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.TimePerWeek).Subscribe(x => view.Hours.StringValue = x.TotalHours.ToTrimmedString("F1")).RegisterWith(this);
            viewModel.WhenAnyValue(vm => vm.WorkoutsPerWeek).Subscribe(x => view.Workouts.StringValue = x.ToTrimmedString("F1")).RegisterWith(this);
            // The navigation command belongs to the page view model and receives this plan's id.
            Observable.FromEventPattern(ev => view.Activated += ev, ev => view.Activated -= ev).Subscribe(_ => ViewModel.NavigateToPlanView.ExecuteCommand(viewModel.Id)).RegisterWith(this);
        }
    }
}
