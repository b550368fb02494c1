namespace ElneTia.Client.Views
{
    /// <summary>
    /// Shows models of one kind to the member.
    /// </summary>
    public interface IPresentModel<T>
    {
        void Present(T model);
    }
}
