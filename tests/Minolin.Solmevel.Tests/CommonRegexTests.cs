/*
 * Builds full-string regular expressions from CommonRegex pieces and checks sample SQL Server
 * names and server URLs against them. Both patterns are anchored with ^ and $, so a partial match
 * fails.
 */
using System.Text.RegularExpressions;
using Solmevel;
using Xunit;

namespace Minolin.Solmevel.Tests
{
    public class CommonRegexTests
    {
        // Put together the way the installer checks a SQL Server name and the UI a server URL.
        private static readonly string ServerName = "(?<ServerName>" + CommonRegex.NetBiosName + "|" + CommonRegex.GeneralIpV4Address + "|\\(local\\)|localhost|\\.)";
        private static readonly Regex TcpServerName = new Regex("^(" + ServerName + "(\\\\" + CommonRegex.NetBiosName + ")?|tcp\\:" + ServerName + "(\\," + CommonRegex.UShortNumber + "|\\\\" + CommonRegex.NetBiosName + ")?)$");
        /// <summary>
        /// Only http is accepted. The host is an IPv4 address or a qualified domain, the port is
        /// required, and one trailing slash is optional.
        /// </summary>
        private static readonly Regex ServerUrl = new Regex("^http\\:\\/\\/(" + CommonRegex.GeneralIpV4Address + "|" + CommonRegex.QualifiedInternetDomainName + ")\\:" + CommonRegex.UShortNumber + "\\/?$");

        [Theory]
        [InlineData(@".\SQLEXPRESS", true)]
        [InlineData(@"(local)", true)]
        [InlineData(@"DBSERVER01\MINOLIN", true)]
        [InlineData(@"tcp:192.168.1.20,1433", true)]
        [InlineData(@"tcp:192.168.1.20,65536", false)]
        [InlineData(@"A-NAME-LONGER-THAN-15", false)]
        public void SqlServerNames(string name, bool valid)
        {
            // Port 65536 fails because UShortNumber stops at 65535. The long name fails the
            // 15-character NetBIOS limit.
            Assert.Equal(valid, TcpServerName.IsMatch(name));
        }

        [Theory]
        [InlineData("http://127.0.0.1:8080/", true)]
        [InlineData("http://credit.example.local:80", true)]
        [InlineData("http://-bad-.example:80", false)]
        [InlineData("http://127.0.0.1:70000", false)]
        public void ServerUrls(string url, bool valid)
        {
            // "-bad-" fails because a domain label may not begin with a hyphen, and 70000 is
            // outside the ushort range.
            Assert.Equal(valid, ServerUrl.IsMatch(url));
        }
    }
}
