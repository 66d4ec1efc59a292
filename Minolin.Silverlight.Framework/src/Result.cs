/*
 * Carries a boolean status together with an arbitrary object value.
 */
namespace Minolin.Silverlight.Framework
{
    public class Result
    {
        public bool Status { get; set; }
        public object Value { get; set; }
    }
}
