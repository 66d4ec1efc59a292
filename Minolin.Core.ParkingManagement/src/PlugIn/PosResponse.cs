/*
 * Holds the result of a SendPrice call on either payment contract: card number, amount, reference,
 * date and time, serial and trace numbers, bank name, and a result code with its text.
 */
using System;

namespace  Minolin.Core.ParkingManagement.PlugIn
{
    public class PosResponse
    {
        #region Response Fields

        public string CradNumber { get; set; }
        public string Amount { get; set; }
        public long ReferenceNumber { get; set; }
        public DateTime DateTime { get; set; }
        public int SerialNumber { get; set; }
        public int TraceNumber { get; set; }
        public string BankName { get; set; }
        public string ResultText { get; set; }
        public int ResultCode { get; set; }

        #endregion
    }
}
