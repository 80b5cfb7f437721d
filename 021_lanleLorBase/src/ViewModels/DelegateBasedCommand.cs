using System;
using System.Windows.Input;

namespace lanleLor.Base
{
    /// <summary>
    /// A command that runs the given action while CanExecuteFlag is set.
    /// </summary>
    public class DelegateBasedCommand : ICommand
    {
        private readonly Action _action;
        private bool _canExecuteFlag = true;

        public DelegateBasedCommand(Action action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecuteFlag
        {
            get => _canExecuteFlag;
            set
            {
                _canExecuteFlag = value;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter) => CanExecuteFlag;

        public void Execute(object parameter)
        {
            if (CanExecuteFlag)
                _action();
        }
    }
}
