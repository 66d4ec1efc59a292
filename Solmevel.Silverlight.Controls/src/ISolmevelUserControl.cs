/*
 * Contract for user controls that receive an OnClosing call.
 */
namespace Solmevel.Silverlight.Controls
{
    public interface ISolmevelUserControl
    {
        void OnClosing();
    }
}
