/*
 * Returns an existing or a new view controller for a given item.
 */
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac
{
    public interface IRegionViewControllerCreator
    {
        IViewController GetOrCreateFor(object item);
    }
}
