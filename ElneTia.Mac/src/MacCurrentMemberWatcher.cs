/*
 * Mac variant of CurrentMemberWatcher that passes the accessor to the base constructor and returns
 * the base member traits unchanged, adding no behavior of its own.
 */
using ElneTia.Client.Desktop;
using ElneTia.Interfaces;
using ElneTia.Profiling;
using ElneTia.Client.Desktop.Startup;
using System.Collections.Generic;

namespace ElneTia.Mac
{
    [Instrumented]
    public class MacCurrentMemberWatcher : CurrentMemberWatcher
    {
        public MacCurrentMemberWatcher( IAccessor accessor ) : base(accessor)
        {
        }
        protected override Dictionary<string, string> DefineMemberTraits()
        {
            return base.DefineMemberTraits();
        }
    }
}
