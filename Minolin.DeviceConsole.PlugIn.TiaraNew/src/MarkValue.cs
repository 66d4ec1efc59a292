/*
 * Immutable success flag and long ID set by the constructor, paired with a progress reporter that
 * callers may replace.
 */
using Minolin.DeviceConsole.Service.PlugIn;

namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    internal class MarkValue
    {
        public MarkValue(bool success, long id)
        {
            IsSuccess = success;
            ID = id;
        }

        public bool IsSuccess { get; private set; }

        public long ID { get; private set; }

        public IProgressReport Progress { get; set; }
    }
}
