using System.Collections.Generic;

namespace ElneTia.Mac.Controls.Common
{
    /// <summary>
    /// Compares ControlState values by equality and hashes them by their integer value, for use as
    /// the dictionary comparer in ControlAwareValue.
    /// </summary>
    public class ControlStateEqualityComparer : IEqualityComparer<ControlState>
    {
        public int GetHashCode(ControlState obj)
        {
            return (int)obj;
        }

        public bool Equals(ControlState obj1, ControlState obj2)
        {
            return obj1 == obj2;
        }
    }
}
