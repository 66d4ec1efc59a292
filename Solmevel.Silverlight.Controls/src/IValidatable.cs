/*
 * Contract for validation returning a success flag, with messages through an out array.
 */
namespace Solmevel.Silverlight.Controls
{
    public interface IValidatable
    {
        bool DoValidate(out Message[] message);
    }
}
