/*
 * Bindable model for one bug in the bug dialog. Title, content and the two mode flags are stored
 * through the base class's name-keyed GetValue/SetValue. The IDs and names are plain
 * auto-properties. CancelButtonContent is computed from IsNotViewMode and has no storage.
 */
using Solmevel.Silverlight;
using Minolin.Time.TextResource;
using System.Windows;

namespace Minolin.Time.Silverlight.User
{
    public class BugExtend : NotifyPropertyChangedBase
    {

        public int CustomerBugID { get; set; }
        public int UserID { get; set; }

        public string BugTitle
        {
            get { return GetValue<string>("BugTitle"); }
            set { SetValue<string>("BugTitle", value); }
        }

        public string BugContent
        {
            get { return GetValue<string>("BugContent"); }
            set { SetValue<string>("BugContent", value); }
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string CancelButtonContent
        {
            get
            {
                if (this.IsNotViewMode)
                    return Resources.Cancel;
                else
                    return Resources.Back;
            }
        }

        public bool IsNotViewMode
        {
            get { return GetValue<bool>("IsNotViewMode"); }
            set
            {
                SetValue<bool>("IsNotViewMode", value);
                // CancelButtonContent has no setter of its own, so this raise is what lets a bound
                // button switch between the Cancel and Back texts.
                this.OnNotifyPropertyChanged("CancelButtonContent");
            }
        }

        public Visibility IsViewMode
        {
            get { return GetValue<Visibility>("IsViewMode"); }
            set { SetValue<Visibility>("IsViewMode", value); }
        }
    }
}
