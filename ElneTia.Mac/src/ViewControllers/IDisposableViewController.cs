namespace ElneTia.Mac.ViewControllers
{
    /// <summary>
    /// Marks a controller that a region disposes itself when it removes all of its items.
    /// </summary>
    public interface IDisposableViewController
    {
    }
}
