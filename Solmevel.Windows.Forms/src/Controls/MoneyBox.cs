/*
 * Edits a whole-number money amount shown with comma thousands separators, and keeps a nullable
 * decimal Value in step with the text. On each text change the control strips the commas and
 * parses what is left. It raises ValueChanged if the parsed value differs, then puts the commas
 * back and moves the caret so it stays beside the same digit. The control writes its own text
 * through WindowTextProtected with prvSuppressTextChanged set, so the reformatting does not run
 * again on its own output. Validation checks IsRequired and the MinValue/MaxValue range before
 * Validate handlers decide.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace Solmevel.Windows.Forms.Controls
{
    public class MoneyBox : NumericTextBox, IValidatable
    {
        #region Event Handlers
        /// <summary>
        /// Handlers are stored in the inherited Events list under ObjectValueChanged. The event is
        /// raised when typing changes the parsed value and when Value is assigned a different
        /// value.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                Events.AddHandler(ObjectValueChanged, value);
            }
            remove
            {
                Events.RemoveHandler(ObjectValueChanged, value);
            }
        }


        public event ValidateEventHandler Validate
        {
            add
            {
                Events.AddHandler(ObjectValidate, value);
            }
            remove
            {
                Events.RemoveHandler(ObjectValidate, value);
            }
        }
        #endregion
        #region Event Raisers
        protected virtual void OnValidate(ValidateEventArgs e)
        {
            ValidateEventHandler handler = Events[ObjectValidate] as ValidateEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler handler = Events[ObjectValueChanged] as EventHandler;
            if (handler != null)
                handler(this, e);
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Inserts a comma before every third character counted from the right. E.g. "1234567":
        /// l=7, so i=3 inserts at 4 giving "1234,567", and i=6 inserts at 1 giving "1,234,567".
        /// Each insert lands left of the earlier ones, so positions worked out from the original
        /// length stay correct.
        /// </summary>
        private static string GetSeperated(string str)
        {
            int l = str.Length;
            StringBuilder sb = new StringBuilder(str);
            string seperator = ",";
            for (int i = 3; i < l; i += 3)
            {
                sb.Insert(l - i, seperator);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Set while the control rewrites its own text, so any TextChanged caused by that write
        /// skips parsing and reformatting.
        /// </summary>
        private bool prvSuppressTextChanged;
        protected override void OnTextChanged(EventArgs e)
        {
            if (!prvSuppressTextChanged)
            {
                string oldText = WindowTextProtected;

                #region Cursor Pointer
                int commaBeforeCount = 0;
                // Turns the caret position in the displayed text into a position in the comma-free
                // text by subtracting the commas to its left.
                int CursorStart = this.SelectionStart;

                for (int index = 0; index < oldText.Length; index++)
                {
                    if (oldText[index] == ',')
                    {
                        if (index < CursorStart)
                            commaBeforeCount++;
                    }
                }
                CursorStart -= commaBeforeCount;
                commaBeforeCount = 0;
                #endregion

                #region Get Seperated String (oldText)
                StringBuilder newText = new StringBuilder(oldText);
                string seperator = ",";

                // Every comma is dropped before parsing, whether the control added it or the user
                // typed it.
                newText.Replace(",", "");
                #endregion 
              
                #region Parse
                decimal d;
                decimal? value;

                // Text that Decimal.TryParse rejects, including an empty box, makes Value null
                // rather than keeping the last good number.
                if (Decimal.TryParse(newText.ToString(), out d))
                    value = d;
                else
                    value = null;
                #endregion
                #region Check for Value Changed
                // This is a lifted nullable comparison in which null equals null, so clearing a
                // box that is already empty raises nothing.
                if (prvValue != value)
                {
                    prvValue = value;
                    OnValueChanged(EventArgs.Empty);
                }
                #endregion
                #region Seperate OldText
                int length = newText.Length;

                // Places commas the same way as GetSeperated and counts those that land at or left
                // of the caret. E.g. "1,2345" with the caret at 6 becomes caret 5 in "12345". Then
                // i=3 inserts at 2 (2<=5, count 1), giving "12,345" with the caret at 6, still
                // after the 5.
                for (int i = 3; i < length; i += 3)
                {
                    if (length - i <= CursorStart)
                        commaBeforeCount++;
                    newText.Insert(length - i, seperator);
                }
                CursorStart += commaBeforeCount;
                #endregion

                // The flag must be on before the write so that a TextChanged caused by the write
                // does not reformat again. It is cleared only after the caret has been placed.
                prvSuppressTextChanged = true;

                // Give New Value as Text for this
                WindowTextProtected = newText.ToString();

                SelectionStart = CursorStart;
                prvSuppressTextChanged = false;
            }

            // Base handling, and so TextChanged subscribers, runs on every change, including the
            // suppressed writes.
            base.OnTextChanged(e);
        }
        #endregion
        #region Properties
        #region Backend
        /// <summary>
        /// Holds the last parsed or assigned amount. It is null when the box is empty or holds
        /// unparsable text.
        /// </summary>
        private decimal? prvValue;
        private decimal? prvMaxValue;
        private decimal? prvMinValue;
        private string prvRequiredErrorString = "";
        private string prvRangeErrorString = "";
        #endregion
        #region Accessors
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(null)]
        [Bindable(true)]
        public decimal? Value
        {
            get { return prvValue; }
            set
            {
                if (prvValue != value)
                {
                    prvValue = value;
                    // The write is made with suppression on, so OnTextChanged does not reparse it
                    // and ValueChanged is raised once, here. "F0" rounds away any fraction in the
                    // display while prvValue keeps the exact number, and the next user edit
                    // reparses the rounded text. Clearing goes through base.Text, because this
                    // class's own Text setter discards assignments.
                    prvSuppressTextChanged = true;
                    if (value == null)
                        base.Text = "";
                    else
                        WindowTextProtected = GetSeperated(value.Value.ToString("F0"));
                    prvSuppressTextChanged = false;
                    OnValueChanged(EventArgs.Empty);
                }

            }
        }
        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(null)]
        public decimal? MinValue
        {
            get { return prvMinValue; }
            set { prvMinValue = value; }
        }

        [Browsable(true)]
        [Category("Data")]
        [DefaultValue(null)]
        public decimal? MaxValue
        {
            get { return prvMaxValue; }
            set { prvMaxValue = value; }
        }
        #region Overridables
        /// <summary>
        /// Reads back the displayed text without commas. Assignments are discarded, so Value is the
        /// way to set the amount from code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return WindowTextProtected.Replace(",", "");
            }
            set
            {
            }
        }
        #endregion
        #region Validation Accessors
        [Browsable(true)]
        [Category("Validation")]
        [DefaultValue("")]
        public string RequiredErrorString
        {
            get
            {
                return prvRequiredErrorString;
            }
            set
            {
                if (value == null)
                    prvRequiredErrorString = "";
                else
                    prvRequiredErrorString = value;
            }
        }

        [Browsable(true)]
        [Category("Validation")]
        [DefaultValue("")]
        public string RangeErrorString
        {
            get
            {
                return prvRangeErrorString;
            }
            set
            {
                if (value == null)
                    prvRangeErrorString = "";
                else
                    prvRangeErrorString = value;
            }
        }
        #endregion
        #region Property Overridables
        /// <summary>
        /// The setter ignores assignments, so the sign setting and the fraction setting below stay
        /// at whatever NumericTextBox reports.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Boolean HasSign
        {
            get { return base.HasSign; }
            set { }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Boolean HasFraction
        {
            get { return base.HasFraction; }
            set { }
        }
        #endregion
        #endregion
        #endregion
        #region IValidatable Implementation
        /// <summary>
        /// Checks run in order. A required but empty Value fails with RequiredErrorString, and a
        /// Value outside a set bound fails with RangeErrorString. Only after both pass do Validate
        /// handlers run. A null Value compares false against both bounds, so an empty box that is
        /// not required passes the range check.
        /// </summary>
        bool IValidator.DoValidate(out string message)
        {
            ValidateEventArgs e = new ValidateEventArgs(prvValue);

            if (IsRequired && prvValue == null)
            {
                message = prvRequiredErrorString;
                return false;
            }
            else if ((prvMinValue != null && prvValue < prvMinValue) || (prvMaxValue != null && prvValue > prvMaxValue))
            {
                message = prvRangeErrorString;
                return false;
            }

            OnValidate(e);
            message = e.ErrorMessage;
            return e.IsValid;
        }

        /// <summary>
        /// Left empty, and HasCustomVisualNotify reports false, so this control draws no validation
        /// state of its own.
        /// </summary>
        void IValidatable.ShowVisualStyle(bool isValid, string message)
        {
            // Not Implemented.
        }

        bool IValidatable.HasCustomVisualNotify
        {
            get { return false; }
        }
        #endregion
        #region Backing Variables
        /// <summary>
        /// These are keys for this class's entries in the inherited Events list.
        /// </summary>
        readonly static object ObjectValidate = new object();
        readonly static object ObjectValueChanged = new object();
        #endregion
        #region Custom Properties
        #region Validation Accessors
        [Browsable(true)]
        [Category("Validation")]
        [DefaultValue(false)]
        public Boolean IsRequired
        {
            get ; set;
        }
        #endregion
        #endregion
        #region Custom Methods
        public Boolean HasValue
        {
            get { return prvValue != null; }
        }
        #endregion
    }
}
