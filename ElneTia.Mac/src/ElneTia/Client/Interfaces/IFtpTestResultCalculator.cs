using System.Collections.Generic;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// The FTP a ramp test gives.
    /// </summary>
    public interface IFtpTestResultCalculator
    {
        /// <summary>
        /// The FTP from the test's power, one sample a second; null when no valid FTP comes out.
        /// </summary>
        int? Calculate(IReadOnlyList<int> powerPerSecond);
    }
}
