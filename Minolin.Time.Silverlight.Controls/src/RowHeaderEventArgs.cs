using System;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// Names the day of the row whose header was double-clicked, by the row's Tag.
    /// </summary>
    public class RowHeaderEventArgs : EventArgs
    {
        public RowHeaderEventArgs(object tag)
        {
            Tag = tag;
        }

        public object Tag { get; private set; }
    }
}
