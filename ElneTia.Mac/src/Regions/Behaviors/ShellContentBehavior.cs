using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac.Regions.Behaviors
{
    /// <summary>
    /// A region behavior that will the manage the main content view of the shell.
    /// </summary>
    /// <seealso cref="RegionBehavior"/>
    public class ShellContentBehavior : RegionBehavior
    {

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ShellContentBehavior"/> class.
        /// </summary>
        /// <param name="presentationEngine">The presentation engine.</param>
        public ShellContentBehavior(IPresentationEngine presentationEngine)
            : base(presentationEngine)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// When the login screen is shown, the main content controller is removed from the shell
        /// content region. This is queued on the main thread, so it runs after the current show
        /// finishes.
        /// </summary>
        public override void OnShown(Region region, object item)
        {
            if (item is LoginViewModel)
            {
                AppDelegate.BeginInvokeOnMainThread(() =>
                {
                    PresentationEngine.Remove(RegionNames.ShellContent, AppDelegate.Accessor.Get<MainContentViewController>());
                });
            }
        }
        #endregion
    }
}
