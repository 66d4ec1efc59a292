/*
 * Event data for a drawn card: the serial and draw-type code are fixed at construction, while
 * Result and Message stay writable so handlers can report an outcome.
 */
using System;

namespace Minolin.CreditManagement.Service.PlugIn
{
    public class CardDrawnEventArgs:EventArgs
    {
        public CardDrawnEventArgs(String serial,int cardDrawTypeCode)
        {
            this.CardSerial = serial;
            this.CardDrawTypeCode = cardDrawTypeCode;
        }

        public int CardDrawTypeCode
        {
            get;
            private set;
        }

        public string CardSerial
        {
            get;
            private set;
        }
        public bool Result
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

    }
}
