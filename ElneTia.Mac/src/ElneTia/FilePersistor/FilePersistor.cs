/*
 * Declares four empty persistor types: two interfaces and a class implementing each.
 */
namespace ElneTia.FilePersistor
{
    public interface IFilePersistor<T> { }
    public interface IMasterPersistor { }
    public class MasterFilePersistor : IMasterPersistor { }
    public class NullPersistor<T> : IFilePersistor<T> { }
}
