// Stand-in for the Silverlight Toolkit System.Windows.Controls.NumericUpDown. WPF's RangeBase
// keeps Value within Minimum and Maximum and raises ValueChanged; the Up and Down keys step the
// value by Increment.
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class NumericUpDown : RangeBase
    {
        public NumericUpDown()
        {
            Maximum = 100;
            Focusable = true;
        }

        public double Increment
        {
            get { return SmallChange; }
            set { SmallChange = value; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up)
                Value += Increment;
            else if (e.Key == Key.Down)
                Value -= Increment;
            else
            {
                base.OnKeyDown(e);
                return;
            }
            e.Handled = true;
        }
    }
}
