/*
 * An ItemsControl whose item containers are ContentControlEx instances, with each container's
 * ShiftItemChanged event forwarded through this control's own event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Controls
{
    public class ItemsControlEx : ItemsControl
    {
        /// <summary>
        /// Subscribes to each new container, so listeners on this control receive changes from
        /// every generated item.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            ContentControlEx d = new ContentControlEx();

            d.ShiftItemChanged += new EventHandler<ShiftItemChangedEcentargs>(C_ShiftItemChanged);

            return d;
        }

        void C_ShiftItemChanged(object sender, ShiftItemChangedEcentargs e)
        {
            // Re-raises with this control as sender; the container is lost, though the event args
            // are passed on unchanged.
            if (ShiftItemChanged != null)
                ShiftItemChanged(this, e);

        }

        public event EventHandler<ShiftItemChangedEcentargs> ShiftItemChanged;
    }
}
