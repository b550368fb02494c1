using System;
using System.Threading.Tasks;

namespace ElneTia.Client.Api
{
    /// <summary>
    /// The program's log, sent to the server for support.
    /// </summary>
    public class ApplicationLogs
    {
        private readonly ApiClientContext _context;

        public ApplicationLogs(ApiClientContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        /// <summary>
        /// POST logs with the log's text.
        /// </summary>
        public Task UploadAsync(string text)
        {
            return _context.PostAsync<string, object>("logs", text);
        }
    }
}
