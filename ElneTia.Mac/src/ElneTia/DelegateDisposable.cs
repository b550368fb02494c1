using System;

namespace ElneTia
{
    /// <summary>
    /// Runs the given action once, on the first Dispose.
    /// </summary>
    public class DelegateDisposable : IDisposable
    {
        Action _action;

        public DelegateDisposable(Action action)
        {
            _action = action;
        }

        public void Dispose()
        {
            var action = _action;
            _action = null;
            action?.Invoke();
        }
    }
}
