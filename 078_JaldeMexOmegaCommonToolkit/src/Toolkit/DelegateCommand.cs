/*
 * ICommand over delegates: Execute runs the action, CanExecute asks the predicate (always true
 * without one). Bound controls ask again when RaiseCanExecuteChanged is called and whenever WPF
 * suggests it (CommandManager.RequerySuggested, after input), so a predicate that reads the view
 * model's state, such as its validation messages, follows it.
 */
using System;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>A command without a parameter: the parameter-taking command with the parameter left aside.</summary>
    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
            : base(execute == null ? null : new Action<object>(parameter => execute()),
                   canExecute == null ? null : new Func<object, bool>(parameter => canExecute()))
        {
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

        public event EventHandler CanExecuteChanged
        {
            add
            {
                canExecuteChanged += value;
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                canExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }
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
