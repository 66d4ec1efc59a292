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
                // Plain concatenation with no separator, so the setting must not start with a
                // slash and BaseDirectory's trailing separator supplies it; a missing key appends
                // nothing and the base directory itself is searched.
                return AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings["PlugInRelativePath"];
            }
        }
        
    }
}
