namespace ElneTia.Interfaces
{
    public interface ICommitEventHandler { }
    public interface IJsonConvert { }
    public interface IAppLauncher { }
    public interface IFilePathProvider { }
}
