/*
 * Runs each one-off script the accessor returns whose type name is not yet listed in the done
 * file, and appends that name once its Run returns. Names are compared exactly, so a renamed
 * script class runs again.
 */
using System;
using System.IO;
using System.Linq;
using ElneTia.Client.OneOffScripts;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client
{
    /// <summary>
    /// Runs the registered one-off scripts. Each runs once per installation: the names of those
    /// that finished are kept in a file in the application data folder.
    /// </summary>
    public class ScriptRunner
    {
        private readonly IAccessor _accessor;
        private readonly FileLogWriter _logWriter;

        public ScriptRunner(IAccessor accessor, IFileLogger fileLogger)
        {
            _accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
            _logWriter = new FileLogWriter(fileLogger, GetType());
        }

        public void RunAll()
        {
            var path = Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "OneOffScripts.txt");
            // A missing file means no script has finished yet; each line holds one script's type
            // name.
            var done = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            foreach (var script in _accessor.GetAll<IOneOffScript>().Where(s => !done.Contains(s.GetType().Name)))
            {
                try
                {
                    _logWriter.WriteLine($"Running {script.GetType().Name}");
                    script.Run();
                    // This is written only after Run returns, so a script that throws is tried
                    // again on the next RunAll.
                    File.AppendAllLines(path, new[] { script.GetType().Name });
                }
                catch (Exception e)
                {
                    // The failure is caught per script, so the remaining scripts still run.
                    _logWriter.WriteLine($"{script.GetType().Name} failed: {e}", true);
                }
            }
        }
    }
}
