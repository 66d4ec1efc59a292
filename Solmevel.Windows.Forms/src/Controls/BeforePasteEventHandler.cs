/*
 * Declares the handler signature: sender plus BeforePasteEventArgs.
 */
namespace Solmevel.Windows.Forms.Controls
{
    public delegate void BeforePasteEventHandler(object sender, BeforePasteEventArgs e);
}
