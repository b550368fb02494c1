/*
 * Adds a typed ViewModel to a controller that has a typed view. The current view model stays
 * registered in the controller's lifetime manager, and PropertyChanged is raised when it is
 * replaced so ReactiveUI bindings can follow the change.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewControllers
{
    public abstract class ViewController<TView, TViewModel> : ViewController<TView>, IModeledViewController, IViewFor<TViewModel>, INotifyPropertyChanged
        where TView : View, new()
        where TViewModel : ViewModel
    {
        private TViewModel _viewModel;

        public event PropertyChangedEventHandler PropertyChanged;

        public TViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                // Assigning the same instance does nothing. Otherwise the old model is
                // deregistered with its dispose flag set, the new one is registered, the hook
                // runs, and PropertyChanged is raised with the name ViewModel.
                if (_viewModel != value)
                {
                    if (_viewModel != null)
                        Deregister(_viewModel, true);
                    _viewModel = value;
                    _viewModel?.RegisterWith(this);
                    OnViewModelChanged();
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Both untyped setters cast, so a value of another type throws InvalidCastException.
        /// </summary>
        ViewModel IModeledViewController.ViewModel { get { return ViewModel; } set { ViewModel = (TViewModel)value; } }
        object IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (TViewModel)value; } }

        protected virtual void OnViewModelChanged()
        {
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
