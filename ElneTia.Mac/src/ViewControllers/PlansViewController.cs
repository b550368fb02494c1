/*
 * Hosts the plans screen: its content region supplies the root view, is registered under the plans
 * region name once the view loads, and the main navigation's "Training Plans" tab is selected
 * whenever the screen is about to appear.
 */
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Regions;

namespace ElneTia.Mac.ViewControllers
{
	public class PlansViewController : ViewController<View, PlansRegionViewModel>
	{
		private readonly ContentRegion _contentRegion = new ContentRegion();

		public PlansViewController()
		{
			_contentRegion.RegisterWith(this);
		}

		protected override void LoadView()
		{
			View = _contentRegion.View;
		}

		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();
			AppDelegate.Accessor.Get<IRegionRegistry>().Register(RegionNames.Plans, _contentRegion);
		}

		public override void WillAppear()
		{
			base.WillAppear();
			// Runs on every appearance, so the main tab is reselected each time this screen shows.
			SelectMainNavTab();
		}

		private void SelectMainNavTab()
		{
			// If the main region's container is not a MainContentViewController, the cast yields
			// null and no tab is selected.
			var manager = AppDelegate.Accessor.Get<IRegionContainerManager>();
			(manager.Get(manager.GetInfo(RegionNames.Main), true) as MainContentViewController)?.TabRegion.Select("Training Plans");
		}
	}
}
