/*
 * Result holders handed to dispatcher callbacks: the callback sets Result, and the generic form
 * adds an input Arg fixed at construction and an Output to fill.
 */
using Solmevel.Threading;
using Minolin.Time.Device.Service;

namespace Minolin.Time.Device.Service.PlugIn.ZK
{
    public static partial class Helper
    {
        private class DisptcherResult : IDisptcherResult
        {
            public DeviceErrorType Result { get; set; }
        }

        private class DisptcherResult<In, Out> : DisptcherResult, IDisptcherResult<In, Out>
        {
            public DisptcherResult(In arg)
            {
                Arg = arg;
            }

            public In Arg { get; private set; }
            public Out Output { get; set; }
        }
    }
}
