/*
 * ICommand over delegates: Execute runs the action, CanExecute asks the predicate (always true
 * without one), and RaiseCanExecuteChanged or a requery of the command manager tells bound
 * controls to ask again.
 */
using System;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Toolkit
{
    public class DelegateCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        private EventHandler canExecuteChanged;

        /// <summary>
        /// Raised by RaiseCanExecuteChanged and, as WPF's own commands are, whenever the command
        /// manager suggests a new query (CommandManager.InvalidateRequerySuggested, input).
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { canExecuteChanged += value; CommandManager.RequerySuggested += value; }
            remove { canExecuteChanged -= value; CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            execute();
        }

        public void RaiseCanExecuteChanged()
        {
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        private EventHandler canExecuteChanged;

        /// <summary>
        /// Raised by RaiseCanExecuteChanged and, as WPF's own commands are, whenever the command
        /// manager suggests a new query (CommandManager.InvalidateRequerySuggested, input).
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { canExecuteChanged += value; CommandManager.RequerySuggested += value; }
            remove { canExecuteChanged -= value; CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(Cast(parameter));
        }

        public void Execute(object parameter)
        {
            execute(Cast(parameter));
        }

        public void RaiseCanExecuteChanged()
        {
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A null or mismatched parameter becomes default(T), so a command bound before its
        /// parameter is set does not throw.
        /// </summary>
        private static T Cast(object parameter)
        {
            return parameter is T value ? value : default(T);
        }
    }
}
