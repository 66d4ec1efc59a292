/*
 * Provides regex-based input validation. A ValidatorItem subclass supplies a pattern,
 * InitializeRegex compiles it, and Validate asks a ValueProvider for the control's text and tests
 * it against that pattern. The default provider reads TextBox.Text, while the Message class
 * bundles a text, title and link for reporting a result.
 */
using System;
using System.Text.RegularExpressions;
using Solmevel.Silverlight.Controls.Properties;
using System.Windows.Controls;

namespace Solmevel.Silverlight.Controls
{
    public class Message
    {
        /// <summary>
        /// All three values are fixed at construction, since the setters are private.
        /// </summary>
        public Message(string text, string title, Uri url)
        {
            this.Text = text;
            this.Title = title;
            this.Url = url;
        }

        public string Text
        {
            get;
            private set;
        }

        public string Title
        {
            get;
            private set;
        }

        public Uri Url
        {
            get;
            private set;
        }
    }


    public abstract class ValidatorItem
    {
        public ValidatorItem()
        {
            // Each validator starts out reading TextBox text; assign a different ValueProvider to
            // validate other kinds of control.
            this.ValueProvider = new DefaultValueProvider();
        }

        /// <summary>
        /// Must run before Validate, and again after the pattern changes. For CustomValidator, set
        /// RegularExpression first, since the compiled Regex keeps the pattern it was built from.
        /// </summary>
        public void InitializeRegex()
        {
            prvRegex = new Regex(GetRegularExpression());
        }

        private Regex prvRegex;

        protected abstract string GetRegularExpression();

        public virtual ValueProvider ValueProvider
        {
            get;
            set;
        }

        public bool Validate(Control control)
        {
            if (ValueProvider == null)
                throw new InvalidOperationException("No ValueProvider specified,");

            // IsMatch succeeds if the pattern matches anywhere in the text, unless the pattern
            // itself is anchored with ^ and $.
            return prvRegex.IsMatch(ValueProvider.GetValue(control));
        }

        public string Message
        {
            get;
            set;
        }

        public Uri Url
        {
            get;
            set;
        }
    }


    public class EmailValidator : ValidatorItem
    {
        protected override string GetRegularExpression()
        {
            return CommonRegex.EmailRegex;
        }
    }

    public class CustomValidator : ValidatorItem
    {
        protected override string GetRegularExpression()
        {
            return RegularExpression;
        }

        public string RegularExpression
        {
            get;
            set;
        }
    }

    public abstract class ValueProvider
    {
        public abstract string GetValue(Control control);
    }

    public class DefaultValueProvider : ValueProvider
    {
        public override string GetValue(Control control)
        {
            var textBox = control as TextBox;
            // Any control other than a TextBox, including null, raises NotSupportedException.
            if (textBox == null)
                throw new NotSupportedException();

            return textBox.Text;
        }
    }
}
