using System.Windows.Controls;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// The toolbar button of the client's windows; its picture and caption are its content.
    /// </summary>
    public class PictureButton : Button
    {
    }
}
