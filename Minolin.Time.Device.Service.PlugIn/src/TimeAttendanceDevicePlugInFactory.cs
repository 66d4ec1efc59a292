using System;
using Solmevel.PlugInManagement;
using System.Configuration;

namespace Minolin.Time.Device.Service.PlugIn
{
    /// <summary>
    /// Loads ITimeAttendanceDevicePlugIn implementations from the folder given by PlugInsPath.
    /// </summary>
    public class TimeAttendanceDevicePlugInFactory : AdvancedPlugInFactory<ITimeAttendanceDevicePlugIn>
    {
        protected override string PlugInsPath
        {
            get
            {
                // Plain concatenation with no separator: on Windows BaseDirectory's trailing
                // separator supplies it, under Mono (mono-service, test hosts) BaseDirectory has
                // none, so there the setting starts with one; a missing key appends nothing and
                // the base directory itself is searched.
                return AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings["PlugInRelativePath"];
            }
        }
        
    }
}
