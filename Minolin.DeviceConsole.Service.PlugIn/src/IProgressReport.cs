namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// This Interface defined to report serializing progress for EmployeeManagement and TrafficManagement
    /// </summary>
    public interface IProgressReport
    {
        /// <summary>
        /// Counter may be updated from several threads, so use AtomicAddConter for increments.
        /// </summary>
        float Counter { get; set; }
        void AtomicAddConter(float counter);
        Result? result { get; set; }
        float Proscess();
    }
}
