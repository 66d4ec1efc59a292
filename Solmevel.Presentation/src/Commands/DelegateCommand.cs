using System;
using System.Windows.Input;

namespace Solmevel.Presentation.Commands
{
    /// <summary>
    /// A command that hands its parameter to a method; it can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> prvExecute;

        public DelegateCommand(Action<object> execute)
        {
            prvExecute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            prvExecute(parameter);
        }
    }
}
