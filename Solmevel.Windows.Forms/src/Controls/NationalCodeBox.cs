/*
 * Entry box for a ten-digit numeric code whose last digit is a mod-11 check digit over the first
 * nine. Each text change goes to the base class first and is then raised as the IValidatable
 * ValueChanged event. Validation fails a required box that is empty, non-empty text shorter than
 * MinLength, or a wrong check digit, each with its configured message. Only when all of these pass
 * do Validate handlers decide the result.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Solmevel.Windows.Forms.Controls
{
    public class NationalCodeBox : NumericTextBox , IValidatable
    {
        #region Event Handlers
        /// <summary>
        /// Explicit implementation, so subscribers reach it through the IValidatable interface. It
        /// is raised from OnTextChanged on every change.
        /// </summary>
        event EventHandler IValidatable.ValueChanged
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
        #region Backends
        private string prvInvalidErrorString = "";
        private string prvRequiredErrorString = "";
        #endregion
        #region Constructor
        /// <summary>
        /// Both length bounds start at 10 and the checksum is on, which matches the DefaultValue
        /// attributes below, so the designer treats these as unchanged.
        /// </summary>
        public NationalCodeBox()
        {
            MinLength = 10;
            MaxLength = 10;
            CodeControl = true;
        }
        #endregion
        #region Event Raisers
        protected virtual void OnValidate(ValidateEventArgs e)
        {
            ValidateEventHandler handler = Events[ObjectValidate] as ValidateEventHandler;
            if (handler != null)
                handler(this, e);
        }
        #endregion
        #region Overrides
        /// <summary>
        /// The base class runs first, so handlers see the text after NumericTextBox has processed
        /// the change, and they get the same EventArgs.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            EventHandler handler = Events[ObjectValueChanged] as EventHandler;
            if (handler != null)
                handler(this, e);
        }
        #endregion
        #region Properties
        #region Accessors
        [Browsable(true)]
        [Category("Validation")]
        [DefaultValue(10)]
        public override int MaxLength
        {
            get { return base.MaxLength; }
            set { base.MaxLength = value; }
        }
        /// <summary>
        /// MinLength is checked only in DoValidate and only against non-empty text. The checksum
        /// runs only when MinLength is exactly 10.
        /// </summary>
        [Browsable(true)]
        [Category("Validation")]
        [DefaultValue(10)]
        public int MinLength
        {
            get ;set;
        }
        [Browsable(true)]
        [Category("Validation")]
        [DefaultValue(true)]
        public bool CodeControl
        {
            get ; set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Boolean HasFraction
        {
            get { return base.HasFraction; }
            set { }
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
        public string InvalidErrorString
        {
            get
            {
                return prvInvalidErrorString;
            }
            set
            {
                if (value == null)
                    prvInvalidErrorString = "";
                else
                    prvInvalidErrorString = value;
            }
        }
        #endregion
        #region Property Overridables
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Boolean HasSign
        {
            get { return base.HasSign; }
            set { }
        }
        #endregion
        #endregion
        #region IValidatable Implementation
        /// <summary>
        /// The ValidateEventArgs is built from the text up front, but handlers see it only after
        /// the built-in checks pass.
        /// </summary>
        bool IValidator.DoValidate(out string message)
        {
            ValidateEventArgs e = new ValidateEventArgs(Text);
            if (IsRequired && Text == "")
            {
                message = RequiredErrorString;
                return false;
            }
            else if (Text != "" && TextLength < MinLength)
            {
                message = InvalidErrorString;
                return false;
            }

            // The length check above guarantees at least ten characters here, and int.Parse throws
            // if any of them is not a digit.
            if (Text != "" && CodeControl && MinLength == 10)
            {
                string numbers = Text.Substring(0, 9);
                int iSum = 0;
                // Weights run from 2 on the ninth digit up to 10 on the first. E.g. "123456789"
                // gives 9*2+8*3+7*4+6*5+5*6+4*7+3*8+2*9+1*10 = 210.
                for (int i = 0; i < numbers.Length; i++)
                {
                    iSum += int.Parse(numbers.Substring(numbers.Length - i - 1, 1)) * (i + 2);
                }

                iSum %= 11;

                // 210 % 11 = 1, which is below 2, so the check digit is 1 and "1234567891" passes.
                // A remainder of 5 would need 11-5 = 6.
                int lastDigit = iSum < 2 ? iSum : 11 - iSum;

                // Only the tenth character is compared. Any characters after it are not checked
                // here.
                if (lastDigit != int.Parse(Text.Substring(numbers.Length, 1)))
                {
                    message = InvalidErrorString;
                    return false;
                }
            }

            OnValidate(e);
            message = e.ErrorMessage;
            return e.IsValid;
        }

        void IValidatable.ShowVisualStyle(bool isValid, string message)
        {
            // Not Implemented.
        }

        bool IValidatable.HasCustomVisualNotify
        {
            get { return false; }
        }
        #endregion
        #region Custom Properties
        #region Validation Accessors
        [Browsable(true)]
        [Category("Validation")]
        [DefaultValue(false)]
        public Boolean IsRequired
        {
            get; set;
        }
        #endregion
        #endregion
        #region Custom Methods
        /// <summary>
        /// True whenever any text is present, even if that text would fail validation.
        /// </summary>
        public Boolean HasValue
        {
            get { return Text != ""; }
        }
        #endregion
        #region Backing Variables
        readonly static object ObjectValidate = new object();
        readonly static object ObjectValueChanged = new object();
        #endregion
    }
}
