/*
 * Device date, time, language and function mode, each nullable so any of them can be absent.
 */
using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    public class GeneralSettings
    {
        public DateTime? Date { get; set; }
        public TimeSpan? Time { get; set; }
        public Language? Language { get; set; }
        public DeviceFunctionMode? FunctionMode { get; set; }
    }
}
