namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// An item with a title, under which a tab region lists it.
    /// </summary>
    public interface ITitled
    {
        string Title { get; }
    }
}
