/*
 * An ICommand that can always execute. Execute turns its parameter, a non-generic IList, into a
 * List<T> and raises SelectedEventChanged with it. SpecialDataEntity listens to this event to
 * replace its working subset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Minolin.DeviceConsole.UI
{
    public class SelectedCommand<T> : ICommand
    {
        public event EventHandler<SelectedEventArgs<T>> SelectedEventChanged;
        /// <summary>
        /// CanExecute never changes, so the accessors do not store handlers.
        /// </summary>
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
            // The parameter must be an IList whose elements are all of type T. Any other element
            // makes the cast fail when the list is built.
            var selectedItems = (IList)parameter;
            var collection = from object item in selectedItems select (T)item;

            var list = new List<T>(collection);
            SelectedEventChanged?.Invoke(this, new SelectedEventArgs<T>(list));
        }
    }
}
