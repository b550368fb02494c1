namespace ElneTia.Shared.Services.Interfaces.Enums
{
    /// <summary>
    /// How a controllable trainer sets its load.
    /// </summary>
    public enum TrainerMode
    {
        Unknown,
        Training,
        Resistance,
        StandardLevel
    }
}
