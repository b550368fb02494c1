using System;
using System.Collections.Generic;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Offers the member a new FTP after a ride.
    /// </summary>
    public interface IFtpRecommendationService
    {
        /// <summary>
        /// For a ramp test, the FTP card with the test's FTP or, when none comes out, the invalid-FTP card;
        /// after another ride, the FTP card when the ride's best 20 minutes give a higher FTP than the
        /// member's. Power is one sample a second; discardRide drops the ride (null: no Discard button).
        /// True when a card is shown.
        /// </summary>
        bool PresentAfterRide(IReadOnlyList<int> powerPerSecond, bool isRampTest, Action discardRide);
    }
}
