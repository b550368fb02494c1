namespace ElneTia.Utilities
{
    public static class Calculations
    {
        private const int MaximumFtp = 1000;

        /// <summary>
        /// An FTP in watts is valid when it is positive and below a rider's reach of 1000 W.
        /// </summary>
        public static bool IsFtpValid(int ftp)
        {
            return ftp > 0 && ftp < MaximumFtp;
        }
    }
}
