namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// How a sign-in ended.
    /// </summary>
    public enum LoginResult
    {
        Success,
        InvalidUsernameOrPassword,
        AccountInactive,
        ConnectionFailed
    }
}
