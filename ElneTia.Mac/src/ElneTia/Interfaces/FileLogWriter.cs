/*
 * Binds a file logger to one fixed source so that callers pass only the message. The Type
 * constructor uses the type's short Name. The flag overload puts "ERROR: " in front of error
 * messages before it forwards them.
 */
using System;

namespace ElneTia.Interfaces
{
    /// <summary>
    /// Writes to a file logger under one fixed source name.
    /// </summary>
    public class FileLogWriter
    {
        private readonly IFileLogger _logger;
        private readonly string _source;

        public FileLogWriter(IFileLogger logger, Type source) : this(logger, source.Name)
        {
        }

        public FileLogWriter(IFileLogger logger, string source)
        {
            // A null logger fails here, not at the first write; a null source is accepted and
            // passed through.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _source = source;
        }

        public void WriteLine(string message)
        {
            _logger.WriteLine(message, _source);
        }

        public void WriteLine(string message, bool isError)
        {
            _logger.WriteLine(isError ? "ERROR: " + message : message, _source);
        }
    }
}
