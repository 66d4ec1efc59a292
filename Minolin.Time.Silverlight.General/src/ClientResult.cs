/*
 * Carries the outcome of a client-side operation: a success flag, an error type, a data type and a
 * string value. Value, IsSucceeded and ErrorType can only be set by the constructor, while
 * DataType stays publicly settable.
 */
using System.ServiceModel;

namespace Minolin.Time.Silverlight.General
{
    public class ClientResult
    {
        public ClientResult(bool isSucceded, DataType dataType, ClientErrorType errorType, string value)
        {
            Value = value;
            ErrorType = errorType;
            IsSucceeded = isSucceded;
            this.DataType = dataType;
        }
        public DataType DataType { get; set; }
        public string Value { get; private set; }
        public bool IsSucceeded { get; private set; }
        public ClientErrorType ErrorType { get; private set; }
    }
}
