/*
 * Holds the operator's full name shown in the password-change dialog, stored under a DataEntity
 * key.
 */
using Solmevel;

namespace Minolin.DeviceConsole.UI
{
    public class ChangePasswordViewModel:DataEntity
    {
        public string NameAndFamily
        {
            get { return GetValue<string>("NameAndFamily"); }
            set { SetValue("NameAndFamily", value); }
        }
    }
}
