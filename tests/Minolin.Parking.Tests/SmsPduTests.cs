using System;
using System.Text;
using Minolin.Core.SDK.SMS;
using Xunit;

namespace Minolin.Parking.Tests
{
    public class SmsPduTests
    {
        [Fact]
        public void DeliverPduIsParsed()
        {
            // GSM 03.40 example: "How are you?" from +31641600986 through SMSC +31624000000.
            var sms = (SmsDeliver)SmsBase.Parse("07911326040000F0040B911346610089F60000208062917314080CC8F71D14969741F977FD07", MessageStatus.ReceivedUnread);

            Assert.Equal("+31624000000", sms.ServiceCenter.Data);
            Assert.Equal("+31641600986", sms.OriginatingAddress.Data);
            Assert.Equal("How are you?", sms.Message);
        }

        [Fact]
        public void SubmitPduIsBuiltAndReadBack()
        {
            // Seven characters fill seven octets exactly, so the spare bits must not read back as '@'.
            foreach (var text in new[] { "Price: 5000 [ok]", "1234567" })
            {
                var submit = new SmsSubmit { Message = text };
                SmscAddress.InitializeToIrancell(submit.ServiceCenter);
                submit.DestinationAddress.InitializeToInternationalNumber("+989121234567");
                var pdu = new StringBuilder();
                submit.Save(new GsmStringWriter(pdu));

                var read = (SmsSubmit)SmsBase.Parse(pdu.ToString(), MessageStatus.StoredUnsent);
                Assert.Equal("+989121234567", read.DestinationAddress.Data);
                Assert.Equal(text, read.Message);
            }
        }
    }
}
