/*
 * ICommand whose delegates take the command parameter as an object.
 */
using System;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Toolkit
{
    public class CommandHandler : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public CommandHandler(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
