/*
 * Event data for a selection change, set only by the constructor: a shift item, an optional work
 * item and a shift-selected flag. LShiftItem sends a null work item with true; LWorkItem sends its
 * own item with false.
 */
using System;

namespace Minolin.Time.Silverlight.Controls
{
    public class ShiftSelectionChangedEventArgs : EventArgs
    {
        public ShiftSelectionChangedEventArgs(InternalShiftItem shiftItem,InternalWorkItem workItem,bool isShiftItemSelected)
        {
            this.ShiftItem = shiftItem;
            this.WorkItem = workItem;
            this.IsShiftItemSelected = isShiftItemSelected;
        }

        public bool IsShiftItemSelected { get; private set; }
        public InternalWorkItem WorkItem { get; private set; }
        public InternalShiftItem ShiftItem { get; private set; }
    }
}
