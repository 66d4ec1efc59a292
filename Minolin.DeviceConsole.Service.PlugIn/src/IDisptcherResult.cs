/*
 * A write-only Result, plus a generic form adding a readable input and a write-only output.
 */
namespace Minolin.DeviceConsole.Service.PlugIn
{
    public interface IDisptcherResult
    {
        Result Result { set; }
    }

    public interface IDisptcherResult<In, Out> : IDisptcherResult
    {
        In Arg { get; }
        Out Output { set; }
    }
}
