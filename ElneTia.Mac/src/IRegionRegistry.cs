/*
 * Regions are keyed by name so they can be registered, looked up, removed, paired as siblings or
 * given behaviours.
 */
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac
{
    public interface IRegionRegistry
    {
        Regions.Region Get(string regionName);

        void Register(string regionName, Regions.Region region);

        /// <summary>
        /// The caching flag, preload flag and controller factory are optional; the controller must
        /// be a class that implements IViewController.
        /// </summary>
        void Register<TViewModel, TViewController>(string regionName, bool cache = false, bool preload = false, System.Func<TViewController> controllerFunc = null)
            where TViewController : class, IViewController;

        void Deregister(string regionName);

        void RegisterSiblings(string regionOne, string regionTwo);

        void Register(string regionName, IRegionBehavior behavior);
    }
}
