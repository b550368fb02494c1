namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// A view model that can veto the closing of the modal showing it.
    /// </summary>
    public interface ICloseInterceptor
    {
        /// <summary>
        /// Returns true when the close is handled here and must not go on.
        /// </summary>
        bool Intercept();
    }
}
