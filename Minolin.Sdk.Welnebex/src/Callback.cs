namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// اتصال دستگاه
    /// </summary>
    /// <param name="device"></param>
    /// <returns></returns>
    public delegate bool ConnectedDevice(IDevice device);
    /// <summary>
    /// قطع اتصال دستگاه
    /// </summary>
    /// <param name="device"></param>
    public delegate void DisconnectedDevice(IDevice device);
    /// <summary>
    /// دریافت وضعیت درب
    /// </summary>
    /// <param name="state"></param>
    public delegate void Door(DoorState state);
    /// <summary>
    /// وضعیت درب
    /// </summary>
    public enum DoorState
    {
        /// <summary>
        /// درب باز شده
        /// </summary>
        DoorOpen = 1,
        /// <summary>
        /// درب بسته شده
        /// </summary>
        DoorClose,
        /// <summary>
        /// درب باز مانده
        /// </summary>
        DoorStayOpen,
        /// <summary>
        /// درب به زور باز شده
        /// </summary>
        DoorForciblyOpen
    }
}
