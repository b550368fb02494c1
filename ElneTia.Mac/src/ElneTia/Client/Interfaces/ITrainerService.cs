namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Sets the trainer's power target.
    /// </summary>
    public interface ITrainerService
    {
        int? TargetPower { get; }

        void SetTargetPower(int? watts);
    }
}
