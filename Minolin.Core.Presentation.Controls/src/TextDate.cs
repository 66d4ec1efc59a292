/*
 * A TextNumeric variant that also accepts '/', typed with the slash or numeric-pad divide key, and
 * keeps at most two slashes in its text.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Input;

namespace Minolin.Core.Presentation.Controls
{
    class TextDate : TextNumeric
    {
        public TextDate()
            :base()
        {
            ValidChar.Add('/');
                
            Validkeys.Add(Key.OemQuestion);
            Validkeys.Add(Key.Divide);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // Four or more parts mean a third slash was typed, as in "1402/01/05/"; the last slash
            // is removed before the base handler runs.
            string[] strings = Text.Split('/');
            if (strings.Length > 3)
            {
                int index = Text.LastIndexOf('/');
                e.Handled = true;
                Text= Text.Remove(index, 1);
            }
            base.OnTextChanged(e);
        }
        /// <summary>
        /// Reports false whatever the text holds.
        /// </summary>
        public override bool EmptyText
        {
            get 
            {
                return false;
            }
        }
    }

}
