using System;
using Minolin.DeviceConsole.ClientSocket;
using Xunit;
using Res = Minolin.DeviceConsole.Resource.Properties.Resources;

namespace Minolin.DeviceConsole.UI.Tests
{
    public class MessageTests
    {
        [Fact]
        public void EveryServiceResultHasAText()
        {
            // Helper.GetMessage (a class that loads WPF, so it does not run here) shows the
            // "Err_" + name text of a result; results with several names come back under one of
            // them, and each must find its text.
            foreach (Result result in Enum.GetValues(typeof(Result)))
                Assert.False(string.IsNullOrEmpty(Res.ResourceManager.GetString("Err_" + result)), result.ToString());
        }
    }
}
