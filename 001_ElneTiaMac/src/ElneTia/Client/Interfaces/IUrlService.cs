namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Opens the service's web pages.
    /// </summary>
    public interface IUrlService
    {
        void OpenHelpCenter();

        void Open(string url);

        void OpenForgotUsername();

        void OpenResetPassword();

        void OpenRenew();

        void OpenSignUp();
    }
}
