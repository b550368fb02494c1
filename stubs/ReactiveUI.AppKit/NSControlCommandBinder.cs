// Stand-in for the target/action command binder of ReactiveUI's macOS build: binds a command to an
// NSControl's Activated event (its action) and keeps the control's Enabled in step with CanExecute.
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using AppKit;

namespace ReactiveUI.AppKit
{
    public class NSControlCommandBinder : ICreatesCommandBinding
    {
        public int GetAffinityForObject(Type type, bool hasEventTarget)
        {
            // Above the generic event binder, which knows no Activated event.
            return !hasEventTarget && typeof(NSControl).IsAssignableFrom(type) ? 10 : 0;
        }

        public IDisposable BindCommandToObject(ICommand command, object target, IObservable<object> commandParameter)
        {
            var control = (NSControl)target;
            object parameter = null;

            EventHandler activated = (s, e) =>
            {
                if (command != null && command.CanExecute(parameter))
                {
                    command.Execute(parameter);
                }
            };
            EventHandler canExecuteChanged = (s, e) => control.Enabled = command?.CanExecute(parameter) ?? true;

            var parameterSubscription = (commandParameter ?? Observable.Return<object>(null)).Subscribe(x =>
            {
                parameter = x;
                canExecuteChanged(null, EventArgs.Empty);
            });

            control.Activated += activated;
            if (command != null)
            {
                command.CanExecuteChanged += canExecuteChanged;
            }
            canExecuteChanged(null, EventArgs.Empty);

            return new CompositeDisposable(parameterSubscription, Disposable.Create(() =>
            {
                control.Activated -= activated;
                if (command != null)
                {
                    command.CanExecuteChanged -= canExecuteChanged;
                }
            }));
        }

        public IDisposable BindCommandToObject<TEventArgs>(ICommand command, object target, IObservable<object> commandParameter, string eventName)
        {
            // Named events go to ReactiveUI's own event binder.
            return null;
        }
    }
}
