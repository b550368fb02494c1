using System;

namespace ElneTia
{
    /// <summary>
    /// Event arguments carrying one value.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; }
    }
}
