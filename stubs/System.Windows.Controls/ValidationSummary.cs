// Stand-in for the Silverlight SDK System.Windows.Controls.ValidationSummary (a list of
// validation messages) and its ValidationSummaryItem.
using System.Collections.ObjectModel;

namespace System.Windows.Controls
{
    public class ValidationSummary : Control
    {
        /// <summary>
        /// Nothing fills this list in the stub; Silverlight's ValidationSummary gathers its
        /// target's validation errors into it.
        /// </summary>
        private readonly ObservableCollection<ValidationSummaryItem> errors = new ObservableCollection<ValidationSummaryItem>();

        public ObservableCollection<ValidationSummaryItem> Errors
        {
            get { return errors; }
        }
    }

    public class ValidationSummaryItem
    {
        public ValidationSummaryItem(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
