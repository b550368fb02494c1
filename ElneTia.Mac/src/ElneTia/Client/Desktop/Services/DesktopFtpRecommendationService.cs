using System;
using System.Collections.Generic;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Client.Views;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Recommends 95% of a ride's best 20-minute average power when that is above the member's FTP; a
    /// ramp test's FTP comes from the test calculator. The cards are shown through their presenters.
    /// </summary>
    public class DesktopFtpRecommendationService : IFtpRecommendationService
    {
        readonly IAccessor _accessor;

        public DesktopFtpRecommendationService(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public bool PresentAfterRide(IReadOnlyList<int> powerPerSecond, bool isRampTest, Action discardRide)
        {
            var currentFtp = _accessor.Get<IMemberService>().CurrentMember.Ftp;
            var newFtp = isRampTest
                ? _accessor.Get<IFtpTestResultCalculator>().Calculate(powerPerSecond)
                : (int)Math.Round(FtpTestResultCalculator.BestAverage(powerPerSecond, 20 * 60) * 0.95);
            if (isRampTest && newFtp == null)
            {
                _accessor.Get<IPresentModel<FtpIsInvalidModel>>().Present(new FtpIsInvalidModel { DiscardRide = discardRide });
                return true;
            }
            if (!isRampTest && newFtp <= currentFtp)
                return false;
            _accessor.Get<IPresentModel<FtpRecommendationModel>>().Present(
                new FtpRecommendationModel { CurrentFtp = currentFtp, NewFtp = newFtp.Value, DiscardRide = discardRide });
            return true;
        }
    }
}
