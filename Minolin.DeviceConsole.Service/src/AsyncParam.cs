/*
 * Shared cancel flag for one background lookup and the window.
 */
namespace Minolin.DeviceConsole.Service
{
    public class AsyncParam
    {
        public bool Canceled { get; set; }
    }
}
