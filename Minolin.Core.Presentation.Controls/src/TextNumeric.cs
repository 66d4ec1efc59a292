/*
 * A WPF text box that holds a nullable double in Value and keeps Text and Value in step in both
 * directions. Typed keys and characters pass the filters of the base class, which DecimalNumber
 * and NegativeNumber widen with the point and the minus; OnKeyDown then limits where those two may
 * go. After each edit OnTextChanged regroups the digits through Separeate when IsSepareateText is
 * set, moves the caret by the offset Separeate returns and parses the result into Value. Writes to
 * Value go the other way through CoerceValue and OnPropertyChanged, which format the number into
 * Text, and the shared flag prvValueChange stops each direction from feeding back into the other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace Minolin.Core.Presentation.Controls
{

    public class TextNumeric : TextNumericKey
    {
        public static readonly DependencyProperty NegativeNumberProperty = DependencyProperty.Register("NegativeNumber", typeof(bool), typeof(TextNumeric), new PropertyMetadata(false));
        /// <summary>
        /// Grouping separator, a comma by default. Every occurrence of it is stripped from Text
        /// before parsing, so a separator equal to the point or to a digit would change the parsed
        /// number.
        /// </summary>
        public static readonly DependencyProperty SepareateCharProperty = DependencyProperty.Register("SepareateChar", typeof(char), typeof(TextNumeric), new PropertyMetadata(','));
        public static readonly DependencyProperty IsSepareateTextProperty = DependencyProperty.Register("IsSepareateText", typeof(bool), typeof(TextNumeric), new PropertyMetadata(false));
        public static readonly DependencyProperty DecimalNumberProperty = DependencyProperty.Register("DecimalNumber", typeof(bool), typeof(TextNumeric), new PropertyMetadata(false));
        /// <summary>
        /// Two-way by default with the PropertyChanged trigger, so a bound source is updated on
        /// every edit whose text parses, and set to null when it doesn't.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(TextNumeric), new FrameworkPropertyMetadata()
        {
            CoerceValueCallback = CoerceValue,
            BindsTwoWayByDefault = true,
            DefaultValue = null,
            DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
        });

        /// <summary>
        /// Runs on every write to Value, before the value is stored, and renders it into Text.
        /// DecimalNumber gives three fixed decimals in the invariant culture (2.5 becomes "2.500");
        /// otherwise no decimals (2.4 becomes "2"). Null gives empty text. When prvValueChange is
        /// already set, the write came from OnTextChanged, so Text is left as the user typed it.
        /// The value itself is returned unchanged.
        /// </summary>
        private static object CoerceValue(DependencyObject objectvalue, object Value)
        {
            TextNumeric textbox = (TextNumeric)objectvalue;
            if (textbox is not null)
            {
                if (textbox.DecimalNumber)
                {
                    if (!textbox.prvValueChange)
                    {
                        textbox.prvValueChange = true;
                        textbox.Text = Value is not null ? Convert.ToDouble(Value).ToString("F3", CultureInfo.InvariantCulture) : "";
                        textbox.prvValueChange = false;
                    }
                }
                else
                {
                    if (Value is not null)
                    {
                        if (!textbox.prvValueChange)
                        {
                            textbox.prvValueChange = true;
                            textbox.Text = Convert.ToDouble(Value).ToString("F0");
                            textbox.prvValueChange = false;
                        }
                    }
                    else
                    {
                        if (!textbox.prvValueChange)
                        {
                            textbox.prvValueChange = true;
                            textbox.Text = "";
                            textbox.prvValueChange = false;
                        }
                    }
                }
            }
            return Value;
        }
        /// <summary>
        /// Character just left of the caret, read by OnSelectionChanged to detect a separator.
        /// </summary>
        private char BackChar;
        private char FrontChar;
        /// <summary>
        /// Caret index after the previous selection change. OnSelectionChanged compares it with the
        /// new index to tell the direction of a one-step move.
        /// </summary>
        private int Selectedbefor;
        /// <summary>
        /// Caret index at which OnKeyDown accepted a point, or null when no point is tracked.
        /// OnPreviewKeyDown and OnTextChanged clear it once the point is deleted.
        /// </summary>
        private int? prvPositionPoint;
        private const char prvConstPoint = '.';
        private const char prvConstNegative = '-';
        /// <summary>
        /// Text as last produced by Separeate. OnTextChanged compares against it, so that writing
        /// the regrouped text back, which raises TextChanged again, isn't regrouped a second time.
        /// </summary>
        private string prvtext;
        /// <summary>
        /// Set while one side of the Text/Value pair is being written from the other, so the
        /// handlers that this write triggers don't write back.
        /// </summary>
        private bool prvValueChange;

        static TextNumeric()
        {
            // Makes the TextBox theme style the default style, so the control looks like a plain
            // TextBox.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextNumeric), new FrameworkPropertyMetadata(typeof(TextBox)));
        }

        public TextNumeric()
        {
            // Starts from the ten digits only. OnPropertyChanged adds the point and the minus when
            // their options are switched on.
            ValidChar = new List<char>() { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };
            // Copies any value already present into Text, with the flag set so OnTextChanged
            // doesn't parse it back.
            if (Value is not null)
            {
                prvValueChange = true;
                Text = Value.ToString();
                prvValueChange = false;
            }
        }

        public char SepareateChar
        {
            get => (char)GetValue(SepareateCharProperty);
            set => SetValue(SepareateCharProperty, value);
        }
        public bool IsSepareateText
        {
            get => (bool)GetValue(IsSepareateTextProperty);
            set => SetValue(IsSepareateTextProperty, value);
        }

        public bool DecimalNumber
        {
            get => (bool)GetValue(DecimalNumberProperty);
            set => SetValue(DecimalNumberProperty, value);
        }
        public bool NegativeNumber
        {
            get => (bool)GetValue(NegativeNumberProperty);
            set => SetValue(NegativeNumberProperty, value);
        }
        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// When a subclass returns false, setting Value to null leaves the current text in place
        /// instead of clearing it.
        /// </summary>
        public virtual bool EmptyText => true;
        /// <summary>
        /// Runs before the base key filter. It clears prvPositionPoint when the key will delete the
        /// tracked point: Back with the point just left of the caret, Delete with it just right of
        /// the caret, or either key while the selection contains a point. Example: in "12.5" with
        /// the point tracked at 2, Back with the caret at 3 clears it. The base call comes last, so
        /// the filter still decides whether the key is allowed.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                if (e.Key == Key.Back && SelectionStart - 1 == prvPositionPoint)
                {
                    prvPositionPoint = null;
                }

                if (e.Key == Key.Delete && SelectionStart == prvPositionPoint)
                {
                    prvPositionPoint = null;
                }

                if (SelectionLength > 0 && prvPositionPoint is not null)
                {
                    var selecttext = SelectedText;
                    for (int i = 0; i < selecttext.Length; i++)
                    {
                        char ch = selecttext[i];
                        if (ch == prvConstPoint)
                        {
                            prvPositionPoint = null;
                        }
                    }
                }
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Builds grouped text from the characters in ValidChar only. numbercama is how far the
        /// caret should move: the separators added before the caret minus the characters dropped before the caret.
        /// </summary>
        private string Separeate(out int numbercama)
        {
            if (IsSepareateText)
            {
                string intermediatearrange = "";
                bool negative = false;
                Int32 frontpart = 0;
                int subtraction = 0;
                int position = 0;
                foreach (char ch in Text)
                {
                    // Only characters in ValidChar are kept, so old separators and anything else
                    // are dropped. Each dropped character before the caret counts in subtraction,
                    // because the caret has to move back over it.
                    if (ValidChar.Any(b => b == ch))
                    {
                        intermediatearrange += ch;
                        if (ch == prvConstNegative)
                        {
                            negative = true;
                        }
                    }
                    else
                    {
                        if (position < SelectionStart)
                        {
                            subtraction++;
                        }
                    }
                    position++;
                }
                // The minus and the decimal part are held out of the grouping.
                string decimalpart = "";
                // All minus signs are removed and at most one is put back at the front, so extra
                // or misplaced minus characters collapse into one leading sign.
                intermediatearrange = intermediatearrange.Replace(char.ToString(prvConstNegative), "");
                int pointindex = intermediatearrange.IndexOf(prvConstPoint);
                if (pointindex >= 0)
                {
                    decimalpart = intermediatearrange.Substring(pointindex);
                    intermediatearrange = intermediatearrange.Substring(0, pointindex);
                }
                // Example: "1234567" has length 7, so frontpart is 1 and there are two groups of
                // three, and the first separator goes after one digit. With length 6, frontpart is
                // 0 and the first position would be index 0; the check below skips it, so no
                // separator leads the number.
                frontpart = intermediatearrange.Length % 3;
                int numberofcamaDevision = intermediatearrange.Length / 3;

                int numberofcama = 0;
                int camabefore = 0;
                for (int i = 0; i < numberofcamaDevision; i++)
                {
                    // numberofcama shifts each position past the separators already inserted.
                    // Trace of "1234567" with the caret at 7: index 1 gives "1,234567", then
                    // 1+3+1=5 gives "1,234,567". Both positions lie left of the caret, so
                    // camabefore is 2 and the caret moves to 9.
                    if (frontpart + (i * 3) + numberofcama != 0)
                    {
                        // Inserts SepareateChar, which OnTextChanged and OnSelectionChanged look for.
                        intermediatearrange = intermediatearrange.Insert(frontpart + (i * 3) + numberofcama, SepareateChar.ToString());
                        // The minus was removed from the string but still counts in
                        // SelectionStart, so one is added on the left side for negative numbers.
                        // Example: a fifth digit typed into "1,234" gives "1,2345" with the caret
                        // at 6. The dropped comma makes subtraction 1, and the new separator at 2
                        // lies before 5, so numbercama is 0 and the caret stays at 6 in "12,345".
                        if (frontpart + (i * 3) + (negative ? 1 : 0) < SelectionStart - subtraction)
                        {
                            camabefore++;
                        }
                        numberofcama++;
                    }
                }

                intermediatearrange += decimalpart;
                if (negative)
                {
                    // The minus is put back in front of the grouped digits.
                    intermediatearrange = intermediatearrange.Insert(0, char.ToString(prvConstNegative));
                }

                numbercama = camabefore - subtraction;
                return intermediatearrange;
            }
            else
            {
                // With grouping off, the text is returned as it is and the caret doesn't move.
                numbercama = 0;
                return Text;
            }

        }

        /// <summary>
        /// Decides where a point or a minus may go before it reaches the text. A point is rejected
        /// when one is tracked or already in Text, and also at the very start or right after a
        /// leading minus, so the number can't begin with a point. Otherwise the point's caret
        /// position is recorded in prvPositionPoint. A minus is accepted only with the caret at
        /// index 0. Rejection is done by marking the key handled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (DecimalNumber || NegativeNumber)
            {
                if ((e.Key == Key.OemPeriod || e.Key == Key.Decimal) && DecimalNumber)
                {
                    if (prvPositionPoint is not null || Text.IndexOf(prvConstPoint) >= 0)
                    {
                        e.Handled = true;
                    }
                    else if ((Text.Length > 0 && Text[0] == prvConstNegative && SelectionStart == 1) || SelectionStart == 0)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        prvPositionPoint = SelectionStart;
                    }
                }
                if ((e.Key == Key.OemMinus || e.Key == Key.Subtract) && NegativeNumber)
                {
                    if (SelectionStart != 0)
                    {
                        e.Handled = true;

                    }
                }
            }

            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            var change = e.Changes.FirstOrDefault();
            BeginChange();
            // Writing the regrouped text below raises TextChanged again. That nested call finds
            // Text equal to prvtext and skips this block, which ends the recursion.
            if (Text != prvtext)
            {
                int start = SelectionStart;
                int numbercama = 0;
                prvtext = Separeate(out numbercama);

                if (Text != prvtext)
                {
                    Text = prvtext;
                    // Moves the caret by the separator offset from Separeate, clamped at zero.
                    SelectionStart = (start + numbercama) >= 0 ? (start + numbercama) : 0;
                    e.Handled = true;
                    RaiseEvent(e);
                }
                base.OnTextChanged(e);
            }

            // When a deletion leaves the tracked point first in the text, a zero is put in front
            // of it; deleting the 1 of "1.5" gives "0.5". When the point is gone, its tracking is
            // cleared.
            if (change.RemovedLength > 0 && prvPositionPoint is not null)
            {
                var PointIndex = Text.IndexOf(prvConstPoint);
                if (PointIndex >= 0)
                {
                    if (PointIndex == 0)
                    {
                        Text = "0" + Text;
                    }
                }
                else if (PointIndex < 0)
                {
                    prvPositionPoint = null;
                }
            }
            EndChange();

            // Skipped while Value itself is writing Text. Separators are stripped and the text is
            // parsed in the invariant culture, so the decimal point is always '.'. Text that
            // doesn't parse, such as an empty box or a lone minus, sets Value to null. Text of 24
            // characters or more leaves Value unchanged.
            if (!prvValueChange)
            {
                prvValueChange = true;
                if (Text.Length < 24)
                {
                    if (double.TryParse(Text.Replace(SepareateChar.ToString(), ""), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    {
                        Value = value;
                    }
                    else
                    {
                        Value = null;
                    }
                }
                prvValueChange = false;
            }
        }
        /// <summary>
        /// Keeps the caret off the position just after a separator. A one-step move right steps
        /// over the separator, a one-step move left steps back before it, and any other jump, such
        /// as a click, lands before it. Example: in "1,234", Right from index 1 gives 2 and moves
        /// on to 3. Setting SelectionStart here raises this handler again, and that call finds a
        /// digit before the caret.
        /// </summary>
        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            if (SelectionStart > 0)
            {
                int curser = SelectionStart;
                if (curser < Text.Length)
                {
                    FrontChar = Text[curser];
                }
                if (curser > 0)
                {
                    BackChar = Text[curser - 1];
                }
                if (BackChar == SepareateChar && string.IsNullOrEmpty(SelectedText))
                {
                    if (curser - Selectedbefor > 0 && curser - Selectedbefor <= 1)
                    {
                        SelectionStart++;
                    }
                    else if (Selectedbefor - curser > 0 && Selectedbefor - curser <= 1)
                    {
                        SelectionStart--;
                    }
                    else
                    {
                        SelectionStart--;
                    }
                }
                Selectedbefor = SelectionStart;
            }
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Keeps the base class's key and character lists in step with the options, and renders
        /// outside writes to Value into Text.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.Name == nameof(DecimalNumber))
            {
                if ((bool)e.NewValue)
                {
                    // Each change pairs Validkeys entries, which OnPreviewKeyDown checks, with the
                    // character that OnPreviewTextInput and Paste accept.
                    this.Validkeys.Add(Key.OemPeriod);
                    this.Validkeys.Add(Key.Decimal);
                    this.ValidChar.Add(prvConstPoint);
                }
                else
                {
                    this.Validkeys.Remove(Key.OemPeriod);
                    this.Validkeys.Remove(Key.Decimal);
                    this.ValidChar.Remove(prvConstPoint);
                }
            }
            if (e.Property.Name == nameof(NegativeNumber))
            {
                if ((bool)e.NewValue)
                {
                    this.Validkeys.Add(Key.OemMinus);
                    this.Validkeys.Add(Key.Subtract);
                    this.ValidChar.Add(prvConstNegative);
                }
                else
                {
                    this.Validkeys.Remove(Key.OemMinus);
                    this.Validkeys.Remove(Key.Subtract);
                    this.ValidChar.Remove(prvConstNegative);
                }
            }
            if (e.Property.Name == nameof(Value))
            {
                if (e.NewValue is not null)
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
    }
}
