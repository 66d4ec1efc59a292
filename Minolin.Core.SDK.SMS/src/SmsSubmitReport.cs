/*
 * Adds nothing to SmsBase; all its behaviour comes from the base class.
 */
namespace Minolin.Core.SDK.SMS
{
    public class SmsSubmitReport : SmsBase
    {
        #region Constructor
        public SmsSubmitReport() { }
        #endregion
    }
}
