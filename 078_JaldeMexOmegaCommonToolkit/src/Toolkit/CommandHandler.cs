/*
 * ICommand whose delegates take the command parameter as an object.
 */
using System;

namespace JaldeMex.Omega.Common.Toolkit
{
    public class CommandHandler : DelegateCommand<object>
    {
        public CommandHandler(Action<object> execute, Func<object, bool> canExecute = null) : base(execute, canExecute)
        {
        }
    }
}
