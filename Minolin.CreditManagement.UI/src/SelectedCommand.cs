/*
 * Command that copies the selected-items list passed as its parameter into a typed list and raises
 * SelectedEventChanged with it; CanExecute always returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Minolin.CreditManagement.UI
{
    public class SelectedCommand<T> : ICommand
    {
        public event EventHandler<SelectedEventArgs<T>> SelectedEventChanged;

        event EventHandler ICommand.CanExecuteChanged
        {
            add { }
            remove { }
        }

        bool ICommand.CanExecute(object parameter)
        {
            return true;
        }

        void ICommand.Execute(object parameter)
        {
            // The parameter must be an IList whose items are all T; a null parameter or an item of
            // another type throws.
            IList items = (IList)parameter;
            List<T> selectedItems = new List<T>(items.Cast<T>());
            SelectedEventChanged?.Invoke(this, new SelectedEventArgs<T>(selectedItems));
        }
    }

    public class SelectedEventArgs<T> : EventArgs
    {
        public SelectedEventArgs(IList<T> list)
        {
            List = list;
        }

        public IList<T> List { get; set; }
    }
}
