/*
 * Holds one day row of the shift view: two labels with the second collapsed by default, a row
 * height defaulting to 25, a start offset, and its shift blocks.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Minolin.Time.Silverlight.Controls
{
    public class Day
    {
        public Day()
        {
            this.RowHeight = 25;
            TextTwoVisibility = Visibility.Collapsed;
        }
        public string TextOne { get; set; }
        public string TextTwo { get; set; }
        public int RowHeight { get; set; }
        public TimeSpan Start { get; set; }
        public Visibility TextTwoVisibility { get; set; }
        public ObservableCollection<LShiftItem> ShiftItems { get; set; }
    }
}
