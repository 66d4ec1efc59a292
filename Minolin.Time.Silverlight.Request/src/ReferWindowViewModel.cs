/*
 * Holds the parent list and the selected target for the refer window, using the base class's keyed
 * value store for change notification.
 */
using System.Collections.ObjectModel;
using Solmevel.Silverlight;
using static Solmevel.Silverlight.Extension;
using Solmevel.Silverlight.Controls;
using System.Windows;
using Minolin.Time.Silverlight.General.RequestServiceReference;

namespace Minolin.Time.Silverlight.Request
{
    public class ReferWindowViewModel : NotifyPropertyChangedBase
    {
        public ObservableCollection<ParentTarget> Parents
        {
            get { return GetValue<ObservableCollection<ParentTarget>>("Parents"); }
            set { SetValue("Parents", value); }
        }

        public ParentTarget SelectedTarget
        {
            get { return GetValue<ParentTarget>("SelectedTarget"); }
            set
            {
                SetValue("SelectedTarget", value);
                // ButtonEnbaled depends on SelectedTarget, so its notification is raised manually
                // whenever the selection changes.
                OnNotifyPropertyChanged("ButtonEnbaled");
            }
        }

        /// <summary>
        /// True only while a target is selected; a null selection disables the bound button.
        /// </summary>
        public bool ButtonEnbaled
        {
            get { return SelectedTarget != null; }
        }
    }
}
