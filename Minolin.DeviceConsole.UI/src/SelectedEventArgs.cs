/*
 * Event arguments that carry a list. SelectedEventArgs holds an IList from SelectedCommand, and
 * SelectNewEventArgs holds a List from SpecialDataEntity.OnSubItemChange.
 */
using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.UI
{
    public class SelectedEventArgs<T> : EventArgs
    {
        public SelectedEventArgs(IList<T> list)
        {
            List = list;
        }

        public IList<T> List { get; set; }

    }

    /// <summary>
    /// Carries the copy of the subset that OnSubItemChange passes to its handlers.
    /// </summary>
    public class SelectNewEventArgs<T> : EventArgs
    {
        public SelectNewEventArgs(List<T> list)
        {
            List = list;
        }

        public List<T> List { get; set; }

    }
}
