/*
 * A plug-in error whose text is the PasswordTooLarge resource whatever its code; ToString() passes
 * a null culture to the overload.
 */
using Minolin.DeviceConsole.PlugIn.AC.Properties;
using Minolin.DeviceConsole.Service.PlugIn;
using System.Globalization;

namespace Minolin.DeviceConsole.PlugIn.AC
{
    public class VirdiPlugInError : PlugInError
    {
        public VirdiPlugInError(long? employeeCode, int? deviceID, int code)
            : base(employeeCode, deviceID, code)
        {

        }

        public override string ToString()
        {
            return ToString(null);
        }

        public override string ToString(string culture)
        {
            // With no culture name, the resource manager's current UI culture is used.
            if (culture == null)
                return Resources.ResourceManager.GetString("PasswordTooLarge");

            return Resources.ResourceManager.GetString("PasswordTooLarge", new CultureInfo(culture));
        }
    }
}
