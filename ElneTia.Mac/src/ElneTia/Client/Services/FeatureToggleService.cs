using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Decides which features are on, from the member and the running build.
    /// </summary>
    public abstract class FeatureToggleService : IFeatureToggleService
    {
        protected FeatureToggleService(IFileLogger logger, IMemberService memberService, ISystemInfoProvider systemInfoProvider)
        {
        }
    }
}
