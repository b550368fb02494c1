using System;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// The member's FTP and the one recommended; DiscardRide drops the ride, when it may be dropped.
    /// </summary>
    public class FtpRecommendationModel
    {
        public int CurrentFtp { get; set; }

        public int NewFtp { get; set; }

        public Action DiscardRide { get; set; }
    }
}
