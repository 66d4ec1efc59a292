using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Minolin.Presentation.Controls
{
    /// <summary>
    /// Text box that accepts digits only, plus '.' when DecimalNumber is true and '-' when
    /// NegativeNumber is true, and that mirrors its text into the nullable Value.
    /// </summary>
    public class TextNumeric : TextNumericKey
    {

        #region dependency Properties

        /// <summary>
        /// this property is negative number value if true text box acceptable negative value
        /// </summary>
        public static readonly DependencyProperty NegativeNumberProperty =
         DependencyProperty.Register("NegativeNumber", typeof(bool),
         typeof(TextNumeric), new PropertyMetadata(false));
        /// <summary>
        /// Getter and Setter for <see cref="NegativeNumberProperty"/>
        /// </summary>
        public bool NegativeNumber
        {
            get { return (bool)GetValue(NegativeNumberProperty); }
            set { SetValue(NegativeNumberProperty, value); }
        }

        /// <summary>
        /// This property for show number example if you wirte 100000 with this property return "100,000"
        /// </summary>
        public static readonly DependencyProperty SepareateCharProperty =
         DependencyProperty.Register("SepareateChar", typeof(char),
         typeof(TextNumeric), new PropertyMetadata(','));
        /// <summary>
        /// Getter and Setter for <see cref="SepareateCharProperty"/>
        /// </summary>
        public char SepareateChar
        {
            get { return (char)GetValue(SepareateCharProperty); }
            set { SetValue(SepareateCharProperty, value); }
        }

        /// <summary>
        /// set True when you want use of <see cref="SepareateChar"/>
        /// </summary>
        public static readonly DependencyProperty IsSepareateTextProperty =
         DependencyProperty.Register("IsSepareateText", typeof(bool),
         typeof(TextNumeric), new PropertyMetadata(false));
        /// <summary>
        /// Getter and Setter for <see cref="IsSepareateTextProperty"/>
        /// </summary>
        public bool IsSepareateText
        {
            get { return (bool)GetValue(IsSepareateTextProperty); }
            set { SetValue(IsSepareateTextProperty, value); }
        }

        /// <summary>
        /// this Property for control numeric decimal and integer number
        /// </summary>
        public static readonly DependencyProperty DecimalNumberProperty =
         DependencyProperty.Register("DecimalNumber", typeof(bool),
         typeof(TextNumeric), new PropertyMetadata(false));
        /// <summary>
        /// Getter and Setter for <see cref="DecimalNumberProperty"/>
        /// </summary>
        public bool DecimalNumber
        {
            get { return (bool)GetValue(DecimalNumberProperty); }
            set { SetValue(DecimalNumberProperty, value); }
        }

        /// <summary>
        /// this property for get and sent value with `this.Value`
        /// </summary>
        /// <seealso cref="Value" type="double?" />
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), 
            typeof(TextNumeric), new FrameworkPropertyMetadata()
            {

                CoerceValueCallback = new CoerceValueCallback(CoerceValue),
                BindsTwoWayByDefault = true,
                DefaultValue = null,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus
            });
        /// <summary>
        /// Getter and Setter for <see cref="ValueProperty"/> 
        /// </summary>
        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// this Coerce writes the value of <see cref="ValueProperty"/> into the text box
        /// if <see cref="DecimalNumber"/> is "true" the text shows 3 decimal places
        /// example ==> 4.123456 is shown as 4.123
        /// </summary>
        private static object CoerceValue(DependencyObject objectvalue, object Value)
        {
            // The callback is static and shared, so the instance is recovered from the sender.
            // Anything that is not a TextNumeric passes through unchanged.
            TextNumeric textNumeric = objectvalue as TextNumeric;
            if (textNumeric != null)
            {
                if (textNumeric.DecimalNumber)
                {
                    // The prvValueChange guard stops the loop where Value writes Text,
                    // OnTextChanged parses Text, and that writes Value again.
                    if (!textNumeric.prvValueChange)
                    {
                        textNumeric.prvValueChange = true;
                        textNumeric.Text = Value != null ? Convert.ToDouble(Value).ToString("F3", CultureInfo.InvariantCulture) : "";
                        textNumeric.prvValueChange = false;
                    }
                }
                else
                {
                    if (Value != null)
                    {
                        if (!textNumeric.prvValueChange)
                        {
                            textNumeric.prvValueChange = true;
                            // F0 rounds to a whole number, so 4.6 is shown as "5" while Value
                            // itself keeps 4.6.
                            textNumeric.Text = Convert.ToDouble(Value).ToString("F0");
                            textNumeric.prvValueChange = false;
                        }
                    }
                    else
                    {
                        if (!textNumeric.prvValueChange)
                        {
                            textNumeric.prvValueChange = true;
                            textNumeric.Text = "";
                            textNumeric.prvValueChange = false;
                        }
                    }
                }
            }
            // The value itself is never changed here. This callback is only used to push the text
            // into the box.
            return Value;
        }

        #endregion
        static TextNumeric()
        {
            // The default style key is TextBox, so this control takes the normal text box template
            // instead of needing its own style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextNumeric), new FrameworkPropertyMetadata(typeof(TextBox)));
        }

        public TextNumeric()
        {
            // Only digits are allowed at first. The '.' and '-' characters are added later in
            // OnPropertyChanged, when DecimalNumber or NegativeNumber turns true.
            ValidChar = new List<char>() { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };
            if (Value == null)
            {
                // A null Value has ToString() on a Nullable give the empty string, so the box
                // starts empty. The guard keeps that empty text from writing back into Value.
                prvValueChange = true;
                Text = Value.ToString();
                prvValueChange = false;
            }
        }
        #region varibles

        private char BackChar;
        private char FrontChar;
        /// <summary>
        /// this variable for fix position when you select "coma char" (for example '.' Point or ',' comma )
        /// </summary>
        private int Selectedbefor = 0;
        /// <summary>
        /// this variable for disable multi Point in Decimal Number
        /// </summary>
        private int? prvPositionPoint = null;

        /// <summary>
        /// this virable for set Position on Decimal Number 
        /// </summary>
        private const char prvConstPoint = '.';
        /// <summary>
        /// this virable for set Position on Decimal Number 
        /// </summary>
        private const char prvConstNegative = '-';
        /// <summary>
        ///  save number
        /// </summary>
        private string prvtext;
        /// <summary>
        /// this variable for control bindng 
        /// </summary>
        private bool prvValueChange = false;
        #endregion


        #region Proerty

        /// <summary>
        /// if true the text is cleared when <see cref="Value"/> is null
        /// </summary>
        public virtual bool EmptyText
        {
            get { return true; }
        }

        #endregion
        #region override methods
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete || e.Key == System.Windows.Input.Key.Back)
            {
                if (e.Key == System.Windows.Input.Key.Back)
                {
                    // Backspace removes the character before the caret. If that character is the
                    // stored point, the stored position is cleared so a new point can be typed.
                    if ((SelectionStart - 1) == prvPositionPoint)
                    {
                        prvPositionPoint = null;
                    }
                }
                if (e.Key == System.Windows.Input.Key.Delete)
                {
                    // Delete removes the character at the caret, so the test uses SelectionStart
                    // itself with no offset.
                    if ((SelectionStart) == prvPositionPoint)
                    {
                        prvPositionPoint = null;
                    }
                }
                // A selection that covers the point also releases the stored point position when
                // it is deleted.
                if (SelectionLength > 0 && prvPositionPoint != null)
                {
                    foreach (var item in this.SelectedText)
                    {
                        if (item == prvConstPoint)
                        {
                            prvPositionPoint = null;
                        }
                    }
                }
            }
            base.OnPreviewKeyDown(e);
        }
        /// <summary>
        /// <see cref="Separeate"/> is for separeate a number with  <see cref="SepareateChar"/> 
        /// example ==> 1000 is 1,000 (if you set this <see cref="SepareateChar"/>  ',')
        /// </summary>
        private string Separeate(out int numbercama)
        {
            // This builds the grouped text from the valid characters only, so any existing
            // separators are dropped before regrouping. The '.' is also kept when it is valid.
            if (IsSepareateText)
            {
                string test = "";


                bool IsNegative = false;
                int SelectedeCnt = 0;
                int SelectedeCntNegative = 0;
                int Position = 0;
                foreach (var item in Text)
                {
                    if (ValidChar.Any(a => a == item))
                    {
                        test += item.ToString();

                        if (item == prvConstNegative)
                        {
                            IsNegative = true;
                        }
                    }
                    else
                    {
                        // This counts the separators removed in front of the caret, so the caret
                        // can be moved back to the same digit afterwards.
                        if (Position < SelectionStart)
                        {
                            SelectedeCntNegative++;
                        }
                    }
                    Position++;
                }

                // Groups are counted from the left over the integer digits between the sign and
                // the point: the first group has that count % 3 characters. For "1234567" that is
                // 1, and the result is "1,234,567".
                int IntegerStart = test.LastIndexOf(prvConstNegative) + 1;
                int IntegerEnd = test.IndexOf(prvConstPoint);
                if (IntegerEnd < 0)
                {
                    IntegerEnd = test.Length;
                }
                int SepareatePosition = IntegerStart + (IntegerEnd - IntegerStart) % 3;
                int CountRound = (IntegerEnd - IntegerStart) / 3;
                int countplus = 0;
                int CountBefore = 0;
                for (int i = 0; i < CountRound; i++)
                {
                    // When the digit count is a multiple of three, no comma is inserted before the
                    // first digit. For "123456" the result is "123,456".
                    if (SepareatePosition + i * 3 + countplus != IntegerStart)
                    {
                        // The separator inserted here is SepareateChar, the same character that
                        // OnSelectionChanged and the parse in OnTextChanged use.
                        test = test.Insert(SepareatePosition + i * 3 + countplus, SepareateChar.ToString());
                        if (SepareatePosition + i * 3 < SelectionStart - SelectedeCntNegative)
                        {
                            CountBefore++;
                        }
                        countplus++;
                    }
                }
                if (IsNegative)
                {
                    test.Insert(0, prvConstNegative.ToString());
                }
                // This is the caret shift, the separators added before the caret minus those
                // removed before it. The result can be negative, so the caller clamps it at 0.
                numbercama = CountBefore - SelectedeCntNegative;
                return test;
            }
            else
            {
                numbercama = 0;
                return Text;
            }
        }


        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            //if Decimalnumber is enabel maybe user pressed decimal point 
            //we check for if user pressed more than once (.) decimal point We block key down
            if (DecimalNumber || NegativeNumber)
            {
                //is decimal Number check Decimal point (.)
                if ((e.Key == System.Windows.Input.Key.OemPeriod
                  || e.Key == System.Windows.Input.Key.Decimal) && DecimalNumber)
                {
                    if (prvPositionPoint != null || Text.IndexOf(prvConstPoint) >= 0)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        // The '&&' binds tighter than '||'. A point is refused at the very start,
                        // or right after a leading '-', so the text never begins with ".".
                        if (Text.Length > 0 && Text[0] == prvConstNegative && SelectionStart == 1 || SelectionStart == 0)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            // The point's index is taken before the key is typed. It is the index
                            // the '.' will have after insertion.
                            prvPositionPoint = SelectionStart;
                        }
                    }
                }

                //is Negative Number (-)
                if ((e.Key == System.Windows.Input.Key.OemMinus
                  || e.Key == System.Windows.Input.Key.Subtract) && NegativeNumber)
                {
                    // The '-' is only allowed at position 0. Because typing is checked here rather
                    // than the text, a second '-' at the start is not blocked by this test.
                    if (SelectionStart != 0)
                    {
                        e.Handled = true;
                    }
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            // The first change is read before Text is rewritten below. The check on removed text
            // further down relies on it.
            var change = e.Changes.FirstOrDefault();
            BeginChange();
            // prvtext holds the last formatted text. When the reformatted Text equals it,
            // regrouping is skipped, which stops the Text = prvtext write from re-entering without
            // end.
            if (Text != prvtext)
            {
                int val1 = SelectionStart;
                int cntcoma = 0;
                prvtext = Separeate(out cntcoma);
                if (Text != prvtext)
                {
                    Text = prvtext;
                    // The caret is moved by the number of separators added, so it stays after the
                    // same digit. The result is clamped at 0.
                    SelectionStart = val1 + cntcoma >= 0 ? val1 + cntcoma : 0;
                    e.Handled = true;
                    RaiseEvent(e);

                }
                base.OnTextChanged(e);
            }
            //this code remove 0 for remove positionPoint for disabled Multi point in 
            // Dicimal number;
            if (change.RemovedLength > 0 && prvPositionPoint != null)
            {
                int pos = Text.IndexOf(prvConstPoint);
                if (pos < 0)
                {
                    prvPositionPoint = null;
                }
                else if (pos == 0)
                {
                    Text="0" + Text;
                }
            }


            EndChange();

            if (!prvValueChange)
            {
                double result = 0;
                prvValueChange = true;
                // for fix cunt char if userset define it by using "separate"
                if (Text.Length < 24)
                {
                    // The separators are stripped before parsing. Text that does not parse, such
                    // as "-" alone or an empty box, sets Value to null.
                    if (double.TryParse(Text.Replace(SepareateChar.ToString(), ""), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                    {
                        Value = result;
                    }
                    else
                    {
                        Value = null;
                    }
                }

                prvValueChange = false;
            }

        }

        protected override void OnSelectionChanged(RoutedEventArgs e)
        {

            if (SelectionStart > 0)
            {
                int Postion = SelectionStart;

                if (Postion < Text.Length)
                {
                    FrontChar = Text[Postion];
                }
                if (Postion > 0)
                {
                    BackChar = Text[Postion - 1];
                }
                // Only a caret with no selection that lands just after a separator is moved. A
                // one-step move goes on in the same direction, so the separator is stepped over
                // and never sits to the left of the caret.
                if (BackChar == SepareateChar && string.IsNullOrEmpty(SelectedText))
                {
                    if (Postion - Selectedbefor > 0 && (Postion - Selectedbefor <= 1))
                    {
                        SelectionStart += 1;
                    }
                    else if (Selectedbefor - Postion > 0 && Selectedbefor - Postion <= 1)
                    {
                        SelectionStart -= 1;
                    }
                    else
                    {
                        SelectionStart--;
                    }
                }
                // The position is recorded after any adjustment, so the next move is measured from
                // where the caret really is.
                Selectedbefor = SelectionStart;
            }
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Because Validkeys changed Dinamic this code setup Validkeys
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.Name == "DecimalNumber")
            {
                if ((bool)e.NewValue == true)
                {
                    // The key list and the character list are kept in step. Setting the property
                    // to true twice adds duplicates, and one Remove then leaves a copy behind.
                    Validkeys.Add(System.Windows.Input.Key.OemPeriod);
                    Validkeys.Add(System.Windows.Input.Key.Decimal);
                    ValidChar.Add('.');

                }
                else
                {
                    Validkeys.Remove(System.Windows.Input.Key.OemPeriod);
                    Validkeys.Remove(System.Windows.Input.Key.Decimal);
                    ValidChar.Remove('.');
                }
            }
            if (e.Property.Name == "NegativeNumber")
            {
                if ((bool)e.NewValue == true)
                {
                    Validkeys.Add(System.Windows.Input.Key.Subtract);
                    Validkeys.Add(System.Windows.Input.Key.OemMinus);
                    ValidChar.Add('-');

                }
                else
                {
                    Validkeys.Remove(System.Windows.Input.Key.Subtract);
                    Validkeys.Remove(System.Windows.Input.Key.OemMinus);
                    ValidChar.Remove('-');
                }
            }

            if (e.Property.Name == "Value")
            {
                if (e.NewValue != null)
                {
                    if (!prvValueChange)
                    {
                        prvValueChange = true;
                        // This uses the same F0 or F3 format as CoerceValue, so both write the
                        // same text whichever runs last.
                        Text = Value.Value.ToString(DecimalNumber ? "F3" : "F0", CultureInfo.InvariantCulture);
                        prvValueChange = false;
                    }
                }
                else
                {
                    // EmptyText is always true here, but subclasses may override it to keep the
                    // old text when Value becomes null.
                    if (EmptyText)
                    {
                        if (!prvValueChange)
                        {
                            prvValueChange = true;
                            Text = "";
                            prvValueChange = false;
                        }
                    }
                }
            }
            base.OnPropertyChanged(e);
        }

        #endregion


    }
}
