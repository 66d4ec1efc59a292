using System;
using System.Windows.Input;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// A command that runs an action with no parameter; it can always run
    /// (NewBuffetPurchaseViewModel.AddRowCommand).
    /// </summary>
    public class AddCommand : ICommand
    {
        private readonly Action prvExecute;

        public AddCommand(Action execute)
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
            prvExecute();
        }
    }
}
