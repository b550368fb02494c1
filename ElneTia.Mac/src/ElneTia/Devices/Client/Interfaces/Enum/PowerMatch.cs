namespace ElneTia.Devices.Client.Interfaces.Enum
{
    /// <summary>
    /// Whether a trainer's power is matched to another power source, and with a custom offset.
    /// </summary>
    public enum PowerMatch
    {
        Off,
        Custom
    }
}
