using System.Windows.Controls;

namespace Solmevel.Silverlight.Controls.ShapedButtons
{
    /// <summary>
    /// A button with a cross shape.
    /// </summary>
    public class CrossButton : Button
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CrossButton() : base()
        {
            // Selects the theme style keyed to CrossButton rather than Button's.
            this.DefaultStyleKey = typeof (CrossButton);
        }
    }
}
