/*
 * Checks that the send-all command passes every non-null value to OnSendData as text: a plain
 * number and a SettingValue's Value both arrive as strings, and the entry set to null is left out.
 */
using System.Collections.Generic;
using Minolin.DeviceConsole.ClientSocket;
using Xunit;

namespace Minolin.DeviceConsole.UI.Tests
{
    public class UIProviderTests
    {
        [Fact]
        public void SendAllSendsEveryFilledValue()
        {
            var provider = new UIProvider(new SettingInfo { SettingItems = new List<SettingItem>() }, 0);
            provider["Volume"] = 5;
            provider["Mode"] = new SettingValue { Value = 2 };
            provider["Name"] = null;
            EvenSendSpecialSettingArgs sent = null;
            provider.OnSendData += (s, e) => sent = e;

            provider.Execute("Send.ALLItems");

            Assert.Equal(new Dictionary<string, string> { { "Volume", "5" }, { "Mode", "2" } }, sent.SpecialSettings);
        }
    }
}
