using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// A text box that takes only digits and a decimal point from the keyboard (codes, phone
    /// numbers, amounts).
    /// </summary>
    public class NumberTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!e.Text.All(n => char.IsDigit(n) || n == '.'))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }
    }
}
