using System;
using System.Windows.Input;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// A row's button command: it can always run, and each run raises CanExecuteChanged, which the
    /// row (CreditViewModel.Edit) takes as its signal.
    /// </summary>
    public class CommandButten : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
