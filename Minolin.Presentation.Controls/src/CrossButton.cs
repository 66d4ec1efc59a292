/*
 * A Button whose default style key is its own type, so its look comes from its own theme style.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Presentation.Controls
{
    public class CrossButton : Button
    {
        static CrossButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CrossButton), new FrameworkPropertyMetadata(typeof(CrossButton)));
        }
    }
}
