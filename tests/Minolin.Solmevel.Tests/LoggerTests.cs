/*
 * Checks that a Logger writes time-stamped lines with level and prefix to a .log file in a folder
 * under the base directory, and that an exception follows on the next line.
 */
using System;
using System.IO;
using Solmevel;
using Xunit;

namespace Minolin.Solmevel.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void WritesTimeStampedLinesUnderTheProgramFolder()
        {
            // A GUID makes the file name unique, so a repeated run never appends to an older file.
            // Substring(10) below drops the ten characters of "Trace Log\".
            var name = "Trace Log\\Solmevel" + Guid.NewGuid().ToString("N");
            var logger = new Logger(name) { Prefix = "Service" };
            logger.AddLog("started");
            logger.AddLog("device lost", new InvalidOperationException("no answer"), LoggingLevel.Warning);

            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Trace Log", name.Substring(10) + ".log");
            var text = File.ReadAllText(path);
            var lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // A line holds the local time to the millisecond, the level in brackets (Normal when
            // none is given), the prefix, and then the message.
            Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3} \[Normal\] \[Service\] started$", lines[0]);
            Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3} \[Warning\] \[Service\] device lost$", lines[1]);
            // The exception's text goes on its own line after the message.
            Assert.Contains("System.InvalidOperationException: no answer", lines[2]);
            File.Delete(path);
        }
    }
}
