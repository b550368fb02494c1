using ElneTia.Client.Domain;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A note the member put on a calendar day.
    /// </summary>
    public class AnnotationItemViewModel : ItemViewModel<Annotation>
    {
        public AnnotationItemViewModel(IAccessor accessor) : base(accessor)
        {
        }
    }
}
