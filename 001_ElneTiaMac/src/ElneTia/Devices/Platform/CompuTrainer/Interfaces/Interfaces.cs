namespace ElneTia.Devices.Platform.CompuTrainer.Interfaces
{
    public interface INativeCompuTrainerConnector { }
}
