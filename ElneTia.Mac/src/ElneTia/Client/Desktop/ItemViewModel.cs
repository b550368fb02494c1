/*
 * Holds one model of type T for a view model and raises a change notice when it is replaced, while
 * GetModel and SetModel let list rows read and hand it in untyped.
 */
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// A view model over one model of type T.
    /// </summary>
    public class ItemViewModel<T> : BaseViewModel where T : class
    {
        T _model;

        public ItemViewModel()
        {
        }

        public ItemViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public T Model
        {
            get { return _model; }
            set { this.RaiseAndSetIfChanged(ref _model, value); }
        }

        public override object GetModel() => Model;

        public override void SetModel(object model)
        {
            // The cast throws InvalidCastException for a model that is not a T; null passes
            // through.
            Model = (T)model;
        }
    }
}
