using System;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// No valid FTP came out of the ride; DiscardRide drops it.
    /// </summary>
    public class FtpIsInvalidModel
    {
        public Action DiscardRide { get; set; }
    }
}
