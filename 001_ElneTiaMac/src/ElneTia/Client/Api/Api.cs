namespace ElneTia.Client.Api
{
    public class Calendar { }
    public class ApiClientContext { }
    public class ApplicationLogs { }
    public class Members { }
    public class Notes { }
    public class Subscription { }
    public class Teams { }
    public class WorkoutFavorites { }
    public class WorkoutRecords { }
}
