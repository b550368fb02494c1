using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// A view model that presents one model, which list rows and cells hand in and read back.
    /// </summary>
    public abstract class BaseViewModel : ViewModel
    {
        protected BaseViewModel()
        {
        }

        protected BaseViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public abstract object GetModel();

        public abstract void SetModel(object model);
    }
}
