namespace ElneTia
{
    /// <summary>
    /// The clock the services read. It lives in the root namespace so that it is found before
    /// System.TimeProvider where both namespaces are imported.
    /// </summary>
    public interface ITimeProvider
    {
    }
}
