using System;

namespace Solmevel.Windows.Forms
{
    /// <summary>
    /// A control that checks its own value.
    /// </summary>
    public interface IValidator
    {
        /// <summary>
        /// False with the reason in message when the value is not valid.
        /// </summary>
        bool DoValidate(out string message);
    }

    /// <summary>
    /// A validating control that tells when its value changes and can show the result itself.
    /// </summary>
    public interface IValidatable : IValidator
    {
        event EventHandler ValueChanged;

        void ShowVisualStyle(bool isValid, string message);

        bool HasCustomVisualNotify { get; }
    }

    /// <summary>
    /// The value under validation; a handler sets IsValid to false and ErrorMessage to reject it.
    /// </summary>
    public class ValidateEventArgs : EventArgs
    {
        public ValidateEventArgs(object value)
        {
            Value = value;
            IsValid = true;
        }

        public object Value { get; private set; }

        public bool IsValid { get; set; }

        public string ErrorMessage { get; set; }
    }

    public delegate void ValidateEventHandler(object sender, ValidateEventArgs e);
}
