/*
 * Describes one menu entry whose properties are stored through the base class's GetValue and
 * SetValue, keyed by property name, so each setter goes through the base's change handling.
 */
using System.Windows.Media;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight
{
    public class MenuItemClass : NotifyPropertyChangedBase
    {
        public MenuItemClass()
        {
            // New items start visible, so they show in MenuItemCollectionClass.FilteredMenuItems
            // and count as a 1 bit in its Value mask.
            Visible = true;
        }

        public ImageSource Icon
        {
            get { return GetValue<ImageSource>("Icon"); }
            set { SetValue("Icon", value); }
        }

        public string Text
        {
            get { return GetValue<string>("Text"); }
            set { SetValue("Text", value); }
        }

        public string Tag
        {
            get { return GetValue<string>("Tag"); }
            set { SetValue("Tag", value); }
        }

        public bool Visible
        {
            get { return GetValue<bool>("Visible"); }
            set { SetValue("Visible", value); }
        }

        public bool IsPermanent
        {
            get { return GetValue<bool>("IsPermanent"); }
            set { SetValue("IsPermanent", value); }
        }

        public bool IsEnabled
        {
            get { return GetValue<bool>("IsEnabled"); }
            set { SetValue("IsEnabled", value); }
        }
    }
}
