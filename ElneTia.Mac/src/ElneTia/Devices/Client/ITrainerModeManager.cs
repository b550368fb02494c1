using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// The trainer's mode, with its resistance and level.
    /// </summary>
    public interface ITrainerModeManager
    {
        TrainerMode[] SupportedModes { get; }

        TrainerMode Mode { get; }

        int ResistanceLevel { get; }

        StandardLevel StandardLevel { get; }

        void SetMode(TrainerMode mode);

        void SetResistance(int percent);

        void SetStandardLevel(StandardLevel level);
    }
}
