/*
 * A TextBox base that accepts only digits. OnPreviewKeyDown drops keys that are not in Validkeys,
 * OnPreviewTextInput drops text containing characters outside ValidChar, and Paste filters
 * clipboard text before inserting it. A private context menu and the Ctrl handler both send Cut,
 * Copy and Paste through the overridable methods here. The menu re-enables its items from the
 * current selection and clipboard each time it opens. Subclasses can edit the two protected lists
 * to widen what gets through.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Minolin.Presentation.Controls.Properties;
using System.Linq;

namespace Minolin.Presentation.Controls
{
    public abstract class TextNumericKey : TextBox
    {
        /// <summary>
        /// Keys that OnPreviewKeyDown lets through. It checks this list before the Shift and Ctrl
        /// rules, and those rules can still mark a listed key handled.
        /// </summary>
        protected List<Key> Validkeys;
        /// <summary>
        /// Characters accepted by OnPreviewTextInput and kept by Paste. Only the ten digits are in
        /// it by default.
        /// </summary>
        protected List<Char> ValidChar;

        /// <summary>
        /// Index 0 is Cut, 1 is Copy and 2 is Paste. ContextMenu_Opened relies on this order when
        /// it enables the items.
        /// </summary>
        private MenuItem[] prvMenuItem;
        static TextNumericKey()
        {
            // Points the default style key at TextBox, so the control takes the theme's TextBox
            // template rather than looking for a style of its own.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextNumericKey), new FrameworkPropertyMetadata(typeof(TextBox)));
        }

        public TextNumericKey()
        {
            Validkeys = new List<Key>() { Key.NumPad0, Key.NumPad1, Key.NumPad2, Key.NumPad3, Key.NumPad4, Key.NumPad5, Key.NumPad6, Key.NumPad7, Key.NumPad8, Key.NumPad9, Key.D0, Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6, Key.D7, Key.D8, Key.D9, Key.Subtract, Key.End, Key.Home, Key.Enter, Key.LeftCtrl, Key.RightCtrl, Key.NumLock, Key.Left, Key.Right, Key.Back, Key.Delete, Key.Tab };
            ValidChar = new List<char>() { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };

            ContextMenu = new ContextMenu();
            prvMenuItem = new MenuItem[] { new MenuItem() , new MenuItem() , new MenuItem() };

            prvMenuItem[0].Header = Properties.Resources.Cut;
            prvMenuItem[0].Click += menuitem_Cut_Click;
            prvMenuItem[1].Header = Properties.Resources.Copy;
            prvMenuItem[1].Click += menuitem_Copy_Click;
            prvMenuItem[2].Header = Properties.Resources.Past;
            prvMenuItem[2].Click += menuitem_Past_Click;

            ContextMenu.Items.Add(prvMenuItem[0]);
            ContextMenu.Items.Add(prvMenuItem[1]);
            ContextMenu.Items.Add(prvMenuItem[2]);

            ContextMenu.Opened += ContextMenu_Opened;
        }

        /// <summary>
        /// Hides TextBox.Copy with a virtual method, so the menu and Ctrl+C reach a subclass
        /// override. A call made through a TextBox reference still runs the base method.
        /// </summary>
        public new virtual void Copy()
        {
            base.Copy();
        }
        public virtual new void Paste()
        {
            if (Clipboard.ContainsText())
            {
                string datapaste = Clipboard.GetText();

                // Remove(i) cuts the string from i to its end, so only the characters before the
                // first non-digit are kept. For example, "12a34" stops at 'a' and becomes "12".
                for (int i = 0; i < datapaste.Length; i++)
                {
                    if (!ValidChar.Any(c => c == datapaste[i]))
                        datapaste = datapaste.Remove(i);
                }

                // A selection is replaced by the pasted text. For example, Text "1234" with start
                // 1 and length 2 becomes "14", then "194", and the caret lands at 2.
                if (SelectionLength > 0)
                {
                    int selectStart = SelectionStart;
                    string text = Text.Remove(selectStart, SelectionLength);
                    Text = text.Insert(selectStart, datapaste);
                    SelectionStart = selectStart + datapaste.Length;
                    SelectionLength = 0;
                }
                else
                {
                    int caret = SelectionStart;
                    Text = Text.Insert(caret, datapaste);
                    SelectionStart = caret + datapaste.Length;
                }
            }
        }

        public virtual new void Cut()
        {
            base.Cut();
        }
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Cut and Copy are enabled only while text is selected. Paste is enabled only while
            // the clipboard holds text.
            if (string.IsNullOrEmpty(SelectedText))
            {
                prvMenuItem[0].IsEnabled = false;
                prvMenuItem[1].IsEnabled = false;
            }
            else
            {
                prvMenuItem[0].IsEnabled = true;
                prvMenuItem[1].IsEnabled = true;
            }
            if (Clipboard.ContainsText())
            {
                prvMenuItem[2].IsEnabled = true;
            }
            else
            {
                prvMenuItem[2].IsEnabled = false;
            }
        }
        private void menuitem_Copy_Click(object sender, RoutedEventArgs e)
        {
            Copy();
        }

        private void menuitem_Past_Click(object sender, RoutedEventArgs e)
        {
            Paste();
        }

        private void menuitem_Cut_Click(object sender, RoutedEventArgs e)
        {
            Cut();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            int Count = 0;
            // A linear search for e.Key. Count reaches Validkeys.Count only when the key is
            // absent.
            while (Count < Validkeys.Count && Validkeys[Count] != e.Key)
            {
                Count++;
            }
            if (Count == Validkeys.Count)
            {
                e.Handled = true;
            }
            // While Shift is held, only Left and Right pass, so selection can be extended but
            // shifted characters cannot be typed. A key already rejected stays rejected.
            if ((Keyboard.IsKeyDown(Key.LeftShift) && !e.Handled) || (Keyboard.IsKeyDown(Key.RightShift) && !e.Handled))
            {
                if (e.Key == Key.Left || e.Key == Key.Right)
                    e.Handled = false;
                else
                    e.Handled = true;
            }
            // Any Ctrl combination is consumed here. Only V, X and C do anything.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                switch (e.Key)
                {
                    case Key.V:
                        Paste();
                        break;
                    case Key.X:
                        Cut();
                        break;
                    case Key.C:
                        Copy();
                        break;
                    default:
                        break;
                }
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // One non-digit character rejects the whole composition. For example, "1a" inserts
            // nothing, not "1".
            for (int i = 0; i < e.Text.Length; i++)
            {
                if (!ValidChar.Any(c => c == e.Text[i]))
                    e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }
    }
}
