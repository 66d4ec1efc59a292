/*
 * Checks the SMS layer in PDU form. A received deliver PDU must parse into its service centre,
 * sender, text, timestamp and more-messages flag. The modem driver is run over a pseudo-terminal
 * whose replies the test writes itself. Settings text must print an empty validity field, and a
 * submit PDU written by the saver must parse back to the same destination and text.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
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
            Assert.Equal(new DateTime(2002, 8, 26, 19, 37, 41), sms.TimeStamp);
            Assert.False(sms.MoreMessageToSend);
        }

        [Fact]
        public async Task ModemReadsAndListsStoredMessagesInPduMode()
        {
            const string pdu = "07911326040000F0040B911346610089F60000208062917314080CC8F71D14969741F977FD07";
            using var pty = new PseudoTerminal();
            using var modem = new Sim800Manager(pty.SlaveName);
            // Waits 100 ms so the reply comes after the command has had time to go out, then
            // writes the reply lines. WaitAsync fails the test with a timeout after 5 s instead of
            // letting it hang.
            async Task Reply(Task command, string lines)
            {
                await Task.Delay(100);
                pty.Write(lines);
                await command.WaitAsync(TimeSpan.FromSeconds(5));
            }
            // PDU format is set first because the reads below are answered with hex PDUs, not
            // text.
            await Reply(modem.SetMessageFormatAsync(MessageFormat.Pdu), "\r\nOK\r\n");

            var read = modem.ReadSmsAsync(3, RetrieveMessageMode.Normal);
            await Reply(read, $"\r\n+CMGR: 1,,32\r\n{pdu}\r\n\r\nOK\r\n");
            // The +CMGR reply carries no index, so the 3 can only come from the index passed to
            // ReadSmsAsync.
            Assert.Equal(3, read.Result.Index);
            Assert.Equal("How are you?", ((SmsDeliver)read.Result).Message);

            var list = modem.GetMessageListAsync(MessageStatus.All, RetrieveMessageMode.Normal);
            await Reply(list, $"\r\n+CMGL: 1,1,,32\r\n{pdu}\r\n+CMGL: 2,0,,32\r\n{pdu}\r\n\r\nOK\r\n");
            // In +CMGL lines the first field is the index, so the listed indexes 1 and 2 come from
            // the reply, whatever the status fields (1 and 0).
            Assert.Equal(new[] { 1, 2 }, list.Result.Select(n => n.Index));
            Assert.All(list.Result, n => Assert.Equal("How are you?", ((SmsDeliver)n).Message));
        }

        [Fact]
        public void SettingsWithoutValidityPeriodLeaveItsFieldEmpty()
        {
            Assert.Equal("0,,0,0", new SmsSettings().ToString());
            // A first-octet value of 1 sets no validity-period format bits, so the 167 is not kept
            // and the second field prints empty.
            Assert.Equal("1,,0,8", new SmsSettings("+CSMP: 1,167,0,8").ToString());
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

                // Parse hands back a submit for this PDU, so the cast holds and the read-back
                // fields can be compared with the ones that were written.
                var read = (SmsSubmit)SmsBase.Parse(pdu.ToString(), MessageStatus.StoredUnsent);
                Assert.Equal("+989121234567", read.DestinationAddress.Data);
                Assert.Equal(text, read.Message);
            }
        }
    }
}
