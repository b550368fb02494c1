/*
 * Initialize publishes the build version and then branches on the current member. Without a member
 * it adds the login view to the shell content region and stops. With a member it loads the member
 * into MemberModelCache, logs each entry from DefineMemberTraits and adds the calendar to the main
 * region. Subclasses can override DefineMemberTraits to log more entries.
 */
using System;
using System.Collections.Generic;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Desktop;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Startup
{
    /// <summary>
    /// Follows the signed-in member and shows the screen that fits: the login screen without
    /// one, the shell with one.
    /// </summary>
    public abstract class CurrentMemberWatcher
    {
        protected CurrentMemberWatcher(IAccessor accessor)
        {
            Accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
        }

        protected IAccessor Accessor { get; }

        public void Initialize()
        {
            // Set before the member check, so the login path and the calendar path both see the
            // displayable version.
            AppVersion.BuildVersion = Accessor.Get<ISystemInfoProvider>().DisplayableVersion;

            var member = Accessor.Get<IMemberService>().CurrentMember;
            var presentationEngine = Accessor.Get<IPresentationEngine>();
            if (member == null)
            {
                TrackingLastFileLogger.Log("No signed-in member: showing login", GetType().Name);
                presentationEngine.Add<LoginViewModel>(RegionNames.ShellContent);
                return;
            }

            Accessor.Get<MemberModelCache>().Load(member);
            foreach (var trait in DefineMemberTraits())
            {
                TrackingLastFileLogger.Log($"Member {trait.Key}: {trait.Value}", GetType().Name);
            }
            presentationEngine.Add<CalendarViewModel>(RegionNames.Main);
        }

        /// <summary>
        /// What the log records about the signed-in member.
        /// </summary>
        protected virtual Dictionary<string, string> DefineMemberTraits()
        {
            var member = Accessor.Get<IMemberService>().CurrentMember;
            // The null-conditional reads give null values instead of throwing when no member is
            // signed in.
            return new Dictionary<string, string>
            {
                { "id", member?.Id.ToString() },
                { "username", member?.Username }
            };
        }
    }
}
