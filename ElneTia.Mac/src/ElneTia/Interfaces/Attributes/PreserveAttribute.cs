using System;

namespace ElneTia.Interfaces.Attributes
{
    /// <summary>
    /// Tells the linker to keep the type, or with AllMembers all of its members.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }
}
