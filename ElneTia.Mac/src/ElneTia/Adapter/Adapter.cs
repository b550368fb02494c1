/*
 * Memberless adapter marker interfaces, plus an empty master adapter implementation.
 */
namespace ElneTia.Adapter
{
    public interface IAdapter<TSource, TTarget> { }
    public interface IMasterAdapter { }
    public class MasterAdapter : IMasterAdapter { }
}
