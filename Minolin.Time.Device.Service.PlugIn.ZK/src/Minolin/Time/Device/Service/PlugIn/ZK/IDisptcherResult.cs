/*
 * Views through which a dispatcher callback reports status, reads input and sets output.
 */
namespace Minolin.Time.Device.Service.PlugIn.ZK
{
    public interface IDisptcherResult
    {
        DeviceErrorType Result { set; }
    }
    public interface IDisptcherResult<In, Out> : IDisptcherResult
    {
        In Arg { get; }
        Out Output { set; }
    }
}
