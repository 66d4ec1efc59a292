using System.Drawing;
using System.Windows.Forms;

namespace Solmevel.Drawing
{
    public enum ViewState
    {
        Normal,
        Disabled,
        Exist
    }

    /// <summary>
    /// Draws a text box frame where visual styles are not available.
    /// </summary>
    public static class TextBoxDrawer
    {
        /// <summary>
        /// Fills the bounds with the window colour (the control colour when disabled) and draws a
        /// sunken 3D border around them.
        /// </summary>
        public static void ClassicDraw(ViewState state, Rectangle bounds, Graphics graphics)
        {
            graphics.FillRectangle(state == ViewState.Disabled ? SystemBrushes.Control : SystemBrushes.Window, bounds);
            ControlPaint.DrawBorder3D(graphics, bounds, Border3DStyle.Sunken);
        }
    }
}
