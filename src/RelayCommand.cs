using System;
using System.Windows.Input;

namespace prcManager
{
    /// <summary>
    /// Command for the window's buttons: runs an execute method and asks an optional can-execute
    /// method whether the button is enabled. WPF re-asks on CommandManager.RequerySuggested, so the
    /// buttons follow the link state.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<Object> execute;
        private readonly Func<Object, Boolean> canExecute;

        public RelayCommand(Action<Object> execute, Func<Object, Boolean> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public Boolean CanExecute(Object parameter)
        {
            return (this.canExecute == null || this.canExecute(parameter));
        }

        public void Execute(Object parameter)
        {
            this.execute(parameter);
        }
    }
}
