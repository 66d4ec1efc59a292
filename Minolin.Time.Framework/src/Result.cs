using Solmevel;

namespace Minolin.Time.Framework
{
    /// <summary>
    /// The outcome of a business operation as the Time services return it: whether it succeeded, the
    /// error when it did not, and a value (usually the new row's ID) as text.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// The log every Time business library writes its exceptions to.
        /// </summary>
        public static Logger Logger = new Logger("MinolinTime");

        public bool IsSucceeded { get; set; }

        public ErrorType ErrorType { get; set; }

        public string Value { get; set; }
    }
}
