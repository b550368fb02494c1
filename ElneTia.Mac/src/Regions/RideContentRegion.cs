/*
 * ContentRegion whose root view tells the main window controller each time its Hidden state
 * actually changes.
 */
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Regions
{
	/// <summary>
	/// Represents a region containing a single ViewController
	/// </summary>
	public class RideContentRegion : ContentRegion
	{
		protected override void LoadView()
		{
			View = new RideView();
		}

		class RideView : View
		{
			public override bool Hidden
			{
				get { return base.Hidden; }
				set
				{
					// Only a real change notifies, so the repeated Hidden = false from each Show
					// does not call OnRideViewShown again.
					if (base.Hidden != value)
					{
						base.Hidden = value;
						if (value)
						{
							AppDelegate.MainWindowController.OnRideViewHidden();
						}
						else
						{
							AppDelegate.MainWindowController.OnRideViewShown();
						}
					}
				}
			}
		}
	}
}
