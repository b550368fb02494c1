using System;

namespace ElneTia.Client
{
    /// <summary>
    /// Runs the registered one-off scripts.
    /// </summary>
    public class ScriptRunner
    {
        public void RunAll()
        {
            throw new NotImplementedException();
        }
    }
}
