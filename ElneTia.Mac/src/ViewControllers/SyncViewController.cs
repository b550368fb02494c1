/*
 * Binds the sync screen's header to its view model. Avatar, username and progress text flow one
 * way into the view, the progress label is hidden while IsComplete is true, and the continue
 * button runs Dismiss.
 */
using System.Reactive;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Views;
using ReactiveUI;
using ElneTia.Extensions;
namespace ElneTia.Mac.ViewControllers
{
	public class SyncViewController : ViewController<SyncView, SyncViewModel>
	{
		public SyncViewController()
		{
		}

		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// The converter maps the view model's Avatar value to the type of the header's Image
			// property.
			this.OneWayBind(ViewModel, 
			                vm => vm.Avatar, 
			                vc => vc.View.HeaderView.Avatar.Image,
			                BindingTypeConverters.FileIdBindingTypeConverter.Instance)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Username, vc => vc.View.HeaderView.Username)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.ProgressMessage, vc => vc.View.HeaderView.ProgressLabel.StringValue)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.IsComplete, vc => vc.View.HeaderView.ProgressLabel.Hidden)
				.RegisterWith(this);

			this.BindCommand(ViewModel, vm => vm.Dismiss, vc => vc.View.HeaderView.ContinueButton)
				.RegisterWith(this);
		}
	}
}
