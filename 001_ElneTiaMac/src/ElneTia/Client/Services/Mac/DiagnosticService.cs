using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services.Mac
{
    public class DiagnosticService : IDiagnosticService
    {
        public void StartStatLogging()
        {
            throw new NotImplementedException();
        }
    }
}
