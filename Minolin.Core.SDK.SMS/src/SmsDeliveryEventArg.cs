/*
 * Event data carrying the fields of a delivery report: the first octet, the message reference, the
 * reference address and its type, the service center time and the local receive time. The
 * constructor's short parameter names map in order to these properties, and nothing outside the
 * class can change them afterwards.
 */
using System;

namespace Minolin.Core.SDK.SMS
{
    public class SmsDeliveryEventArg : EventArgs
    {
        #region Constructor
        public SmsDeliveryEventArg(SmsFirstOctet fo, int mr, string ra, AddressType tora, DateTime scts, DateTime time)
        {
            FirstOctet = fo;
            MessageReference = mr;
            ReferenceAddress = ra;
            AddressType = tora;
            ServiceCenterTime = scts;
            ReceiveTime = time;
        } 
        #endregion

        #region Properties
        public SmsFirstOctet FirstOctet { get; private set; }
        public int MessageReference { get; private set; }
        public string ReferenceAddress { get; private set; }
        public AddressType AddressType { get; private set; }
        public DateTime ServiceCenterTime { get; private set; }
        public DateTime ReceiveTime { get; private set; }
        #endregion
    }
}
