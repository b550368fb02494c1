/*
 * Connects the ride video selection view to its view model by binding the workout name, the video
 * logo and four buttons to the view model's properties and commands. When Close fires, the view
 * model is removed from the Ride region. If that leaves the Ride region empty, the Main region
 * containers are activated. The Open button runs a modal file panel limited to the view model's
 * supported extensions. A chosen path that passes the view model's check is handed to
 * UpdateVideoPath.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

using AppKit;

using ReactiveUI;

using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.ViewControllers
{
	public class RideVideoSelectionViewController : ViewController<Views.RideVideoSelectionView, RideVideoSelectViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// The Main containers are activated only when removing this view model leaves no items
			// in the Ride region, so any other Ride item stays shown.
			this.WhenAnyObservable(vc => vc.ViewModel.Close)
				.Subscribe(_ =>
				{
					ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Ride, ViewModel);
					if (!ViewModel.Accessor.Get<IPresentationEngine>().ItemsInRegion(RegionNames.Ride).Any())
					{
						ViewModel.Accessor.Get<IPresentationEngine>().ActivateRegionContainers(RegionNames.Main);
					}
				})
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.WorkoutName, vc => vc.View.RideTitleView.Name)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.VideoLogo, vc => vc.View.RightContent.Logo.Image)
				.RegisterWith(this);

			// Bind events
			this.BindCommand(ViewModel, vm => vm.Close, vc => vc.View.RideTitleView.CloseButton).RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.SkipVideo, vc => vc.View.LeftContent.ContinueButton).RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.PurchaseVideo, vc => vc.View.RightContent.PurchaseButton).RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.VisitHelpCenter, vc => vc.View.LeftContent.HelpCenterButton).RegisterWith(this);

			Observable
				.FromEventPattern(ev => View.LeftContent.OpenButton.Activated += ev, ev => View.LeftContent.OpenButton.Activated -= ev)
				.Subscribe(_ =>
				{
					OpenFileDialog(ViewModel);
				})
				.RegisterWith(this);
		}

		private void OpenFileDialog(RideVideoSelectViewModel viewModel)
		{
			var openPanel = NSOpenPanel.OpenPanel;
			openPanel.CanChooseFiles = true;
			openPanel.CanChooseDirectories = false;
			openPanel.AllowedFileTypes = viewModel.SupportedFileExtensions;

			var result = openPanel.RunModal();

			// RunModal returns 1 when the user confirms the panel, so cancelling or any other
			// result leaves the video path as it is.
			if (result != 1)
				return;

			// Only the first selected URL is used; if there is no URL or no path, the value is
			// null and the next check drops it.
			var filePath = openPanel.Urls.FirstOrDefault()?.Path;

			if (string.IsNullOrWhiteSpace(filePath))
			{
				return;
			}

			// A file the view model rejects is ignored here without any message to the user.
			if (!viewModel.IsValidFile(filePath))
			{
				return;
			}

			viewModel.UpdateVideoPath.ExecuteCommand(filePath);
		}
	}
}
