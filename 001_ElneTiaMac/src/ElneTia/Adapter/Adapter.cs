namespace ElneTia.Adapter
{
    public interface IAdapter<TSource, TTarget> { }
    public interface ISyncAdapter<TEntity, TModel> { }
    public interface IMasterAdapter { }
    public class MasterAdapter : IMasterAdapter { }
}
