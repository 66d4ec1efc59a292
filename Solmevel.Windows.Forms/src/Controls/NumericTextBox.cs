/*
 * Keeps a text box's content a plain number by testing the text that each edit would produce
 * against one of four patterns, which ProperRegex picks from the HasFraction and HasSign flags.
 * Typed keys and Backspace are checked in OnKeyPress, Delete in OnKeyDown, pastes in OnBeforePaste
 * and code assignments in the Text setter, so all of them go through the same pattern. Turning a
 * flag off clears any text that no longer fits. Text box properties that would allow other content
 * or layout are hidden and pinned to fixed values.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;

namespace Solmevel.Windows.Forms.Controls
{
    /// <summary>
    /// Text box that accepts only digits, with an optional leading sign and decimal point, checking
    /// every keystroke, deletion and paste against a pattern for the current options.
    /// </summary>
    [ToolboxItem(true)]
    public class NumericTextBox : TextBoxEx
    {
        public NumericTextBox()
        {
            // Allows a lone sign or an empty string so partial input can still be typed.
            prvSignFracRegex = new Regex(@"^([\-\+]?[0-9]*|[\-\+]?[0-9]+[\.]?[0-9]*)$");
            // Sign only: an optional leading sign followed by any number of digits, so "", "-" and
            // "+12" all match.
            prvSignRegex = new Regex(@"^[\-\+]?[0-9]*$");
            // Fraction only: digits, then an optional point and more digits, or nothing at all.
            // "12." matches, but ".5" and a lone "." do not.
            prvFracRegex = new Regex(@"^([0-9]+[\.]?[0-9]*)?$");
            // Neither option: at least one digit, so the empty string does not match this pattern;
            // the Text setter accepts empty text separately.
            prvDigitsRegex = new Regex(@"^[0-9]+$");

            // Goes through the hidden WordWrap property below, whose setter always writes false.
            WordWrap = false;
            MaxLength = 27; // No Big Reason to Set this Value.
        }

        /// <summary>
        /// Delete is blocked when removing the character or selection would leave text that does
        /// not match, such as "1." becoming ".".
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Runs only when HasFraction is on and the caret is not at the end, where Delete
            // removes nothing. With the sign option alone no check is needed, because removing
            // characters from text that matches the sign pattern always leaves text that still
            // matches it.
            if (e.KeyCode == Keys.Delete && SelectionStart != Text.Length && HasFraction)
            {
                var newText = Text;
                // With no selection, Delete removes the one character after the caret. For
                // example, "1.5" with the caret at 0 would become ".5", which neither fraction
                // pattern accepts.
                if (SelectionLength == 0)
                {
                    var potentialNewText = Text.Remove(SelectionStart, 1);
                    if (!ProperRegex.IsMatch(potentialNewText))
                        e.Handled = true;
                }
                else
                {
                    var newTextStart = Text.Substring(0, SelectionStart);
                    var newTextEnd = Text.Substring(SelectionStart + SelectionLength);
                    newText = newTextStart + newTextEnd;
                    if (!ProperRegex.IsMatch(newText))
                        e.Handled = true;
                }

            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!e.Handled)
            {
                // Drops every key except digits, the allowed sign and point, Backspace (8), Ctrl+C
                // (3) and Ctrl+V (22).
                e.Handled =
                    (e.KeyChar > '9' || e.KeyChar < '0') && (!prvHasFraction || e.KeyChar != '.') &&
                    (!prvHasSign || (e.KeyChar != '-' && e.KeyChar != '+')) &&
                    e.KeyChar != 8 && e.KeyChar != 3 && e.KeyChar != 22;
                // With neither option on, the per-key filter above is enough, since inserting a
                // digit into a string of digits still matches the digits pattern. The whole-text
                // check runs only when a sign or a point can appear.
                if (!e.Handled && (HasFraction || HasSign)) // e.Handled == false
                {
                    // Backspace, Ctrl+C and Ctrl+V skip this check, so only keys that insert a
                    // character are tested.
                    if (!(e.KeyChar > '9' || e.KeyChar < '0') || (prvHasFraction && e.KeyChar == '.') || (prvHasSign && (e.KeyChar == '-' || e.KeyChar == '+')))
                    {
                        var selectionStart = SelectionStart;
                        var selectionLength = SelectionLength;

                        var text = Text;
                        var textStart = "";
                        var textEnd = "";

                        // With the caret at 0, textStart stays empty; with the caret at the end,
                        // textEnd stays empty. For example, "12.5" with the caret at 2 and '.'
                        // typed gives "12" + "." + ".5", which is "12..5". That fails the pattern,
                        // so a second point is refused.
                        if (selectionStart > 0)
                            textStart = text.Substring(0, selectionStart);

                        if (text.Length > 0 && selectionStart < text.Length)
                            textEnd = text.Substring(selectionStart + selectionLength);

                        // Builds the text as it would be after the key replaces the selection and
                        // rejects the key if that text does not match.
                        text = textStart + new string(e.KeyChar, 1) + textEnd;

                        if (!ProperRegex.IsMatch(text))
                            e.Handled = true;
                    }
                    // Backspace is checked like Delete, but removes the character before the
                    // caret.
                    if (e.KeyChar == 8 && HasFraction)
                    {
                        var newText = Text;
                        if (SelectionLength == 0)
                        {
                            // Backspace at the very start removes nothing and is let through.
                            // Otherwise the character before the caret goes, so "1.5" with the
                            // caret at 1 would become ".5" and the key is refused.
                            if (SelectionStart != 0)
                            {
                                var potentialNewText = newText.Remove(SelectionStart - 1, 1);
                                if (!ProperRegex.IsMatch(potentialNewText))
                                    e.Handled = true;
                            }
                        }
                        else
                        {
                            var newTextStart = newText.Substring(0, SelectionStart);
                            var newTextEnd = newText.Substring(SelectionStart + SelectionLength);
                            newText = newTextStart + newTextEnd;
                            if (!ProperRegex.IsMatch(newText))
                                e.Handled = true;
                        }

                    }
                }
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Regex To Math for Current Options
        /// </summary>
        Regex ProperRegex
        {
            // Sign and fraction together use the combined pattern, which allows "" and a lone sign
            // but not a leading point such as "-.5". With neither flag set, the digits-only
            // pattern is used; this is the default, since both flags start false.
            get
            {
                if (prvHasFraction && prvHasSign)
                    return prvSignFracRegex;
                if (prvHasFraction && !prvHasSign)
                    return prvFracRegex;
                if (!prvHasFraction && prvHasSign)
                    return prvSignRegex;
                return prvDigitsRegex;
            }
        }

        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(false)]
        public virtual Boolean HasFraction
        {
            get { return prvHasFraction; }
            // Turning an option off clears the text when it does not match the new pattern, checked
            // after the flag changes.
            set
            {
                prvHasFraction = value;
                // For example, "1.5" with HasFraction turned off and no sign option fails the
                // digits pattern, so the text is cleared. Turning an option on never clears the
                // text.
                if (!value && !ProperRegex.IsMatch(Text))
                    Text = "";
            }
        }

        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(false)]
        public virtual Boolean HasSign
        {
            get { return prvHasSign; }
            set
            {
                // Same rule as HasFraction: "-3" is cleared when HasSign is turned off while
                // HasFraction stays on.
                prvHasSign = value;
                if (!value && !ProperRegex.IsMatch(Text))
                    Text = "";
            }
        }
        #region BackEnd
        private Boolean prvHasFraction;
        private Boolean prvHasSign;

        /// <summary>
        /// Built once per instance in the constructor and never replaced; ProperRegex only chooses
        /// among them.
        /// </summary>
        private Regex prvSignFracRegex;
        private Regex prvFracRegex;
        private Regex prvSignRegex;
        private Regex prvDigitsRegex;
        #endregion


        protected override void OnBeforePaste(BeforePasteEventArgs e)
        {
            // The base handler runs first. If the paste is already cancelled after it, nothing
            // more is checked, and a clipboard with no string is not cancelled here.
            base.OnBeforePaste(e);
            if (e.Cancel)
            { }
            else if (e.ClipBoardHasString)
            {
                // With no sign or fraction allowed, the clipboard must be digits only.
                if (!prvHasFraction && !prvHasSign)
                {
                    if (!prvDigitsRegex.IsMatch(e.ClipBoardString))
                        e.Cancel = true;
                }
                else
                {
                    // Otherwise the pasted text must look numeric on its own and the result, with
                    // the selection replaced, must match the current pattern.
                    if (prvSignFracRegex.IsMatch(e.ClipBoardString))
                    {
                        var selectionStart = SelectionStart;
                        var selectionLength = SelectionLength;

                        var text = Text;
                        var textStart = "";
                        var textEnd = "";

                        if (selectionStart > 0)
                            textStart = text.Substring(0, selectionStart);

                        if (text.Length > 0 && selectionStart < text.Length)
                            textEnd = text.Substring(selectionStart + selectionLength);

                        // For example, "12" with the caret at 1 and "3" pasted gives "132".
                        text = textStart + e.ClipBoardString + textEnd;

                        if (!ProperRegex.IsMatch(text))
                            e.Cancel = true;
                    }
                    else
                    { 
                        e.Cancel = true;
                    }
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Null or empty is always stored as "", even under the digits-only pattern that would
            // reject it, so HasFraction and HasSign can clear the text through this setter.
            set
            {
                // Non-matching values are silently ignored and the old text stays.
                if (string.IsNullOrEmpty(value))
                    base.Text = "";
                else if (ProperRegex.IsMatch(value))
                    base.Text =  value;
            }
        }

        #region Hidden Properties
        /// <summary>
        /// Each hidden property keeps its getter, but its setter ignores the value and writes a
        /// fixed one: off for the flags, '\0' for PasswordChar, None for ScrollBars and Normal for
        /// CharacterCasing. Because these are declared with new, code that holds a base-type
        /// reference still reaches the base properties.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Boolean WordWrap
        {
            get { return base.WordWrap; }
            set { base.WordWrap = false; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Boolean UseSystemPasswordChar
        {
            get { return base.UseSystemPasswordChar; }
            set { base.UseSystemPasswordChar = false; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Boolean AcceptsReturn
        {
            get { return base.AcceptsReturn; }
            set { base.AcceptsReturn = false; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Boolean AcceptsTab
        {
            get { return base.AcceptsTab; }
            set {  base.AcceptsTab = false; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Boolean AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = false; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new char PasswordChar
        {
            get { return base.PasswordChar; }
            set { base.PasswordChar = '\0'; }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TypeConverter(typeof(DescriptionTextConverter))]
        [Editor("System.Windows.Forms.Design.StringArrayEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public new string[] Lines
        {
            // Lines has no setter here, and its getter always returns null when read through this
            // type.
            get { return null; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ScrollBars ScrollBars
        {
            get { return base.ScrollBars; }
            set { base.ScrollBars = ScrollBars.None; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new CharacterCasing CharacterCasing
        {
            get { return base.CharacterCasing; }
            set { base.CharacterCasing = CharacterCasing.Normal; }
        }
        #endregion
        #region Tunad Accessors

        [DefaultValue(27)]
        public override int MaxLength
        {
            get { return base.MaxLength; }
            // For example, setting 40 stores 27, while values of 27 or less are passed to the base
            // property unchanged.
            set
            {
                // Length is capped at 27 characters.
                if (value > 27)
                    base.MaxLength = 27;
                else
                    base.MaxLength = value;
            }
        }
        #endregion

    }
}
