using System;
using System.Collections.Generic;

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
            throw new NotImplementedException();
        }

        protected virtual Dictionary<string, string> DefineMemberTraits()
        {
            throw new NotImplementedException();
        }
    }
}
