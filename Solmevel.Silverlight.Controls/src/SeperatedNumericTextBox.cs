/*
 * Shows a nullable number in a text box with a comma between every three integer digits, keeping
 * the typed text and the Value property in step in both directions. Typing runs through the
 * TextChanged handler: it strips the commas, parses and re-formats the text, moves the caret to
 * allow for the commas added or removed, and then writes the number to Value. Setting Value from
 * outside goes through the property-changed callback, which rewrites the text instead. Both paths
 * assign Text themselves, so prvTextChangeDisabled stops the handler from running on its own
 * output. prvInnerValue lets the callback recognise a value that came from typing and leave the
 * text alone.
 */
using System;
using System.ComponentModel;
using System.Windows;

using Solmevel.Silverlight.Localization;
using System.Windows.Controls;
using System.Linq;
using System.Text;

namespace Solmevel.Silverlight.Controls
{
    [DesignTimeVisible(true)]
    public class SeperatedNumericTextBox : NumberTextBox
    {
        /// <summary>
        /// Set to true around every assignment to Text made by this class, so the resulting
        /// TextChanged event returns at once.
        /// </summary>
        bool prvTextChangeDisabled = false;
        /// <summary>
        /// Last value this control wrote itself; ValueChangedInstance compares each new Value
        /// against it.
        /// </summary>
        double? prvInnerValue;

        /// <summary>
        /// Defaults to null; every change goes through ValueChangedStatic.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(SeperatedNumericTextBox), new PropertyMetadata((double?)null, ValueChangedStatic));

        /// <summary>
        /// Registered without metadata, so it defaults to false; when true the text always ends
        /// with a point and at least two fraction digits.
        /// </summary>
        public static readonly DependencyProperty ShowFractionProperty =
            DependencyProperty.Register("ShowFraction", typeof(bool), typeof(SeperatedNumericTextBox), null);

        private static void ValueChangedStatic(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            SeperatedNumericTextBox self = o as SeperatedNumericTextBox;
            self.ValueChangedInstance(e);
        }

        public event EventHandler ValueChanged;

        public SeperatedNumericTextBox()
            : base()
        {
            TextChanged += SeperatedNumericTextBox_TextChanged;
        }

        private void SeperatedNumericTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (prvTextChangeDisabled)
                return;

            // Counts the commas before the caret in the old text, so the caret can be mapped to a
            // position in the bare digits: "1,234" with the caret at 5 gives counter 1.
            int position = this.SelectionStart;
            int counter = 0;
            if (position != 0)
            {
                string text = this.Text.Substring(0, this.SelectionStart);
                counter = text.Count(n => n == ',');
            }

            // Commas are removed before parsing: "12,345" becomes "12345".
            string str = Text.Replace(",", "");

            prvTextChangeDisabled = true;

            double result;

            if (double.TryParse(str, out result))     // testing if input value is a number.
            {
                var parts = str.Split('.');

                if (ShowFraction)
                {
                    var fractionPart = parts.Length > 1 ? parts[1] : "";
                    // Pads the fraction to at least two digits: "5" becomes "50" and "" becomes
                    // "00", while "123" is left as it is.
                    var fraction = fractionPart + new string('0', Math.Max(0, 2 - fractionPart.Length));
                    Text = GetSeperated(parts[0]) + "." + fraction;
                }
                else
                {
                    Text = GetSeperated(parts[0]);
                    // Without fractions, Value takes only the integer part: typing "12.7" leaves
                    // the text "12" and sets Value to 12.
                    double.TryParse(parts[0], out result);
                }

                // An integer part shorter than four characters gets no commas, so the caret stays
                // where it was. Otherwise rest is the size of the leading digit group (1 to 3),
                // plus one for a minus sign. A caret inside that group has no comma before it.
                // Beyond it, add is ceil((caret - rest) / 3), and the caret is clamped to the
                // integer part so that all its commas count. Example: typing "1234" with the caret
                // at 4 gives rest 1 and add 1, so the caret moves to 5, after "1,234".
                if ((parts[0].Length < 4) || (position == 0))
                    this.SelectionStart = position;
                else
                {
                    int rest = parts[0].TrimStart('-').Length % 3;
                    if (rest == 0) rest = 3;
                    if (parts[0].StartsWith("-")) rest += 1;
                    if (rest >= (position - counter))
                        this.SelectionStart = position - counter;
                    else
                    {
                        int add = (Math.Min(position - counter, parts[0].Length) - rest) / 3;
                        if ((Math.Min(position - counter, parts[0].Length) - rest) % 3 != 0)
                            add += 1;
                        this.SelectionStart = position - counter + add;
                    }
                }

                // Stored before Value is set, so the callback that follows sees its own value and
                // leaves the text alone.
                prvInnerValue = result;
                Value = result;
            }
            else
            {
                // Any text that fails to parse, including a lone "-", is cleared and Value becomes
                // null.
                Text = "";

                prvInnerValue = null;
                Value = null;
            }

            prvTextChangeDisabled = false;
        }

        private void ValueChangedInstance(DependencyPropertyChangedEventArgs e)
        {
            // Rewrites the text only when the value did not come from the TextChanged handler.
            if (!Equals(e.NewValue, prvInnerValue))
            {
                prvTextChangeDisabled = true;

                if (e.NewValue == null)
                {
                    Text = "";
                    prvInnerValue = null;
                }
                else
                {
                    var str = e.NewValue.ToString();
                    var parts = str.Split('.');

                    if (ShowFraction)
                    {
                        var fractionPart = parts.Length > 1 ? parts[1] : "";
                        var newValue = fractionPart + new string('0', Math.Max(0, 2 - fractionPart.Length));
                        Text = GetSeperated(parts[0]) + "." + newValue;
                        prvInnerValue = Value;
                    }
                    else
                    {
                        // Truncates Value to its integer part and writes it back: 12.7 gives the
                        // text "12" and Value 12. The nested callback then matches prvInnerValue
                        // and raises ValueChanged, and this call raises it again.
                        Text = GetSeperated(parts[0]);
                        prvInnerValue = double.Parse(parts[0]);
                        Value = prvInnerValue;
                    }
                }

                prvTextChangeDisabled = false;
            }

            // Raised on every change of Value, including the changes that come from typing.
            OnValueChanged();
        }

        protected virtual void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Inserts commas from the right end, so each insert leaves the positions still to be used
        /// unchanged, and a leading minus sign is not counted as a digit. Example: "1234567" gives
        /// inserts at 4 and 1, producing "1,234,567"; "-123456" stops after one insert, producing
        /// "-123,456".
        /// </summary>
        private string GetSeperated(string str)
        {
            int length = str.Length;
            var strBuilder = new StringBuilder(str);
            string separator = ",";
            for (int i = 3; i < length - (str.StartsWith("-") ? 1 : 0); i += 3)
            {
                strBuilder.Insert(length - i, separator);
            }

            return strBuilder.ToString();
        }

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public bool ShowFraction
        {
            get { return (bool)GetValue(ShowFractionProperty); }
            set { SetValue(ShowFractionProperty, value); }
        }

    }

}
