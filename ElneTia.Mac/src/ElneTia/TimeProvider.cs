using System;

namespace ElneTia
{
    /// <summary>
    /// Reads the time from the delegate it is given, on every read.
    /// </summary>
    public class TimeProvider : ITimeProvider
    {
        private readonly Func<DateTimeOffset> _now;

        public TimeProvider(Func<DateTimeOffset> now)
        {
            _now = now ?? throw new ArgumentNullException(nameof(now));
        }

        public DateTimeOffset Now => _now();
    }
}
