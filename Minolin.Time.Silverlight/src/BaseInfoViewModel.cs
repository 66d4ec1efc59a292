/*
 * Holds the state that BaseInfoWindow binds to: the chosen file's path, the rows parsed from that
 * file (FileUsers) and the rows matched with server users (Users). Path and Users are stored
 * through the base class's GetValue/SetValue under their property names, while FileUsers is a
 * plain auto-property.
 */
using System;
using Minolin.Time.Silverlight.General.UserServiceReference;
using System.Collections.ObjectModel;

namespace Minolin.Time.Silverlight
{
    public class BaseInfoViewModel:Solmevel.Silverlight.NotifyPropertyChangedBase
    {
        public String Path
        {
            get
            {
                return GetValue<String>("Path");
            }
            set
            {
                SetValue("Path", value);
            }
        }

        public ObservableCollection<UserBaseInfo> Users
        {
            get
            {
                return GetValue<ObservableCollection<UserBaseInfo>>("Users");
            }
            set
            {
                SetValue("Users", value);
            }
        }

        public ObservableCollection<UserBaseInfo> FileUsers
        {
            get;
            set;
        }

    }
}
