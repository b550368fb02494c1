namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// The names under which the window's regions are registered with the presentation engine.
    /// </summary>
    public static class RegionNames
    {
        public const string Shell = "Shell";
        public const string ShellContent = "ShellContent";
        public const string Main = "Main";
        public const string Modal = "Modal";
        public const string Notification = "Notification";
        public const string Ride = "Ride";
        public const string RideNotification = "RideNotification";
        public const string RideNotificationWindow = "RideNotificationWindow";
        public const string Plans = "Plans";
        public const string Workouts = "Workouts";
    }
}
