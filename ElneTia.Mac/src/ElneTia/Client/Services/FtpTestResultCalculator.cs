using System;
using System.Collections.Generic;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// A ramp test's FTP is 75% of its best one-minute average power; a test shorter than a minute or
    /// without power gives none.
    /// </summary>
    public class FtpTestResultCalculator : IFtpTestResultCalculator
    {
        public int? Calculate(IReadOnlyList<int> powerPerSecond)
        {
            var best = BestAverage(powerPerSecond, 60);
            return best > 0 ? (int)Math.Round(best * 0.75) : (int?)null;
        }

        /// <summary>
        /// The highest average over any run of the given number of samples; 0 when there are fewer.
        /// </summary>
        public static double BestAverage(IReadOnlyList<int> samples, int length)
        {
            if (samples.Count < length)
                return 0;
            long sum = 0, best = 0;
            for (var i = 0; i < samples.Count; i++)
            {
                sum += samples[i] - (i >= length ? samples[i - length] : 0);
                if (i >= length - 1)
                    best = Math.Max(best, sum);
            }
            return (double)best / length;
        }
    }
}
