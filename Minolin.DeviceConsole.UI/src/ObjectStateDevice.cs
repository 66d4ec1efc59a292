/*
 * Describes one requested action on the device list as a StateDevice value plus its inputs.
 * Constructors preselect Search or Export for page, export and single-device requests.
 */
namespace Minolin.DeviceConsole.UI
{
    public enum StateDevice
    {
        Search,
        CreateDevice,
        EditDevice,
        Export,
        StartInitialScan,
        StopInitialScan,
        StartFpSearch,
        StopFpSearch,
        DeleteDevice,
        DeleteGroup,
        MoveToGroup,
        RebootDevices,
        StartIdentification,
        RestoreFactory,
        CancelInitialScan,
        CanceltFpSearch,
        CancelIdentification,
        ChangeGroup
    }

    public class ObjectStateDevice
    {
        /// <summary>
        /// Page requests default to Search, and the page number is stored in PageOrDeviceID.
        /// </summary>
        public ObjectStateDevice(int page)
        {
            this.PageOrDeviceID = page;
            this.State = StateDevice.Search;
        }
        public ObjectStateDevice(int page, string filename)
        {
            this.PageOrDeviceID = page;
            this.State = StateDevice.Export;
            this.FileName = filename;
        }
        /// <summary>
        /// Sets only State; PageOrDeviceID, FileName, Device and TotalCount keep their defaults.
        /// </summary>
        public ObjectStateDevice(StateDevice stateDevice)
        {
            this.State = stateDevice;
        }
        /// <summary>
        /// Search for a single device; PageOrDeviceID stays 0.
        /// </summary>
        public ObjectStateDevice(DeviceDataView device)
        {
            this.Device = device;
            this.State = StateDevice.Search;
        }
        public int PageOrDeviceID { get; set; }
        public StateDevice State { get; set; }
        public string FileName { get; set; }
        public DeviceDataView Device { get; set; }
        public int TotalCount { get; set; }
    }
}
