using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Interfaces;

namespace ElneTia.Mac.Services
{
    /// <summary>
    /// Mac-specific implementation of the <see cref="IFeatureToggleService" />
    /// </summary>
    /// <seealso cref="ElneTia.Client.Services.FeatureToggleService" />
    public class MacFeatureToggleService : FeatureToggleService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MacFeatureToggleService" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="memberService">The member service.</param>
        /// <param name="systemInfoProvider">The system information provider.</param>
        public MacFeatureToggleService(IFileLogger logger, IMemberService memberService, ISystemInfoProvider systemInfoProvider)
            : base(logger, memberService, systemInfoProvider)
        {
        }
    }
}
