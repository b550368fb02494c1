namespace ElneTia.Interfaces.Enum
{
    /// <summary>
    /// The kind of client, sent to the API with every request.
    /// </summary>
    public enum ClientSupportLevel
    {
        Desktop
    }
}
