namespace ElneTia.Client.Api
{
    public class Calendar { }
    public class ApplicationLogs { }
    public class Notes { }
}
