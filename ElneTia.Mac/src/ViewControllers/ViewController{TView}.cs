/*
 * Narrows View to TView and, when View is first read, creates one with TView's parameterless
 * constructor.
 */
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewControllers
{
    public abstract class ViewController<TView> : ViewController
        where TView : View, new()
    {
        public new TView View
        {
            get { return (TView) base.View; }
            set { base.View = value; }
        }

        protected override void LoadView()
        {
            View = new TView();
        }
    }
}
