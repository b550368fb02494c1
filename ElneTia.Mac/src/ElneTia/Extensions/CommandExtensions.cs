using System.Windows.Input;

namespace ElneTia.Extensions
{
    public static class CommandExtensions
    {
        /// <summary>
        /// Runs the command with the parameter when it can run now, and does nothing otherwise.
        /// </summary>
        public static void ExecuteCommand(this ICommand command, object parameter = null)
        {
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }
    }
}
