/*
 * FileSettings subclasses store their properties in an ini file named by IniFile. Each value is
 * serialized as JSON or XML according to the Serialization attribute. Default supplies values a
 * source lacks, and IgnoreSaving keeps a property out of the file. The first test writes
 * SolmevelTestSettings.ini in the base directory and deletes it, so the other tests read only
 * streams or no source at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Solmevel;
using Xunit;

namespace Minolin.Solmevel.Tests
{
    /// <summary>
    /// A DataEntity holding values through GetValue and SetValue, used as a list element nested
    /// inside the JSON settings.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DayOfWeek))]
    public class DeviceEntry : DataEntity
    {
        public string Name { get => GetValue<string>(); set => SetValue(value); }
        public int Port { get => GetValue<int>(); set => SetValue(value); }
        public IPv4? Address { get => GetValue<IPv4?>(); set => SetValue(value); }
        public DateTime? LastSeen { get => GetValue<DateTime?>(); set => SetValue(value); }
        public DayOfWeek Day { get => GetValue<DayOfWeek>(); set => SetValue(value); }
    }

    [IniFile("SolmevelTestSettings")]
    [Serialization(SerializationType.Json)]
    public class TestSettings : FileSettings
    {
        /// <summary>
        /// Used whenever the key is absent, including a stream that sets only Port.
        /// </summary>
        [Default("Data Source=.;Integrated Security=True")]
        public string ConnectionString { get => GetValue<string>(); set => SetValue(value); }
        [Default((ushort)7005)]
        public ushort Port { get => GetValue<ushort>(); set => SetValue(value); }
        public IPv4? ServerIP { get => GetValue<IPv4?>(); set => SetValue(value); }
        public DayOfWeek FirstDay { get => GetValue<DayOfWeek>(); set => SetValue(value); }
        public string Note { get => GetValue<string>(); set => SetValue(value); }
        /// <summary>
        /// The string "20:00" is converted to the list's element type, giving a 20-hour TimeSpan.
        /// </summary>
        [Default(new string[] { "20:00" })]
        public List<TimeSpan> Times { get => GetValue<List<TimeSpan>>(); set => SetValue(value); }
        /// <summary>
        /// The tests show Week loads with seven items, all unset, and items can be found by Index.
        /// </summary>
        [Default((byte)7, true)]
        public BitManager Week { get => GetValue<BitManager>(); set => SetValue(value); }
        /// <summary>
        /// An empty default gives an empty list, so Devices.Add works right after LoadData(null).
        /// </summary>
        [Default(new object[] { })]
        public List<DeviceEntry> Devices { get => GetValue<List<DeviceEntry>>(); set => SetValue(value); }
        /// <summary>
        /// This key is never written, so it loads back as null.
        /// </summary>
        [IgnoreSaving]
        public string Message { get => GetValue<string>(); set => SetValue(value); }
    }

    [IniFile("SolmevelTestXmlSettings")]
    [Serialization(SerializationType.XML)]
    public class XmlTestSettings : FileSettings
    {
        public List<string> Names { get => GetValue<List<string>>(); set => SetValue(value); }
    }

    public class FileSettingsTests
    {
        [Fact]
        public void SavesToTheIniFileAndLoadsBack()
        {
            var settings = new TestSettings();
            // LoadData(null) applies the defaults without reading a source, so the lists exist
            // before they are added to.
            settings.LoadData(null);
            settings.ConnectionString = "Data Source=db;Initial Catalog=x";
            settings.ServerIP = IPv4.Parse("127.0.0.1");
            settings.FirstDay = DayOfWeek.Saturday;
            // A newline and a backslash check that the line-based ini file escapes values and
            // reads them back.
            settings.Note = "two\nlines \\ here";
            settings.Times.Add(TimeSpan.FromMinutes(90));
            settings.Week.First(n => n.Index == 3).Value = true;
            settings.Devices.Add(new DeviceEntry { Name = "Gate", Port = 4370, Address = IPv4.Parse("127.0.0.1"), LastSeen = new DateTime(2025, 3, 20, 8, 30, 0), Day = DayOfWeek.Monday });
            settings.Message = "not stored";
            // Without a stream, SaveData writes SolmevelTestSettings.ini in the base directory.
            settings.SaveData();

            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SolmevelTestSettings.ini");
            Assert.DoesNotContain("Message=", File.ReadAllText(file));

            var loaded = new TestSettings();
            // Without a stream, LoadData reads that same file.
            loaded.LoadData();
            Assert.Equal("Data Source=db;Initial Catalog=x", loaded.ConnectionString);
            // Port was never set, so it comes back as the default 7005.
            Assert.Equal((ushort)7005, loaded.Port);
            Assert.Equal(IPv4.Parse("127.0.0.1"), loaded.ServerIP);
            Assert.Equal(DayOfWeek.Saturday, loaded.FirstDay);
            Assert.Equal("two\nlines \\ here", loaded.Note);
            // The default 20:00 entry was saved along with the 90-minute entry.
            Assert.Equal(new[] { TimeSpan.FromHours(20), TimeSpan.FromMinutes(90) }, loaded.Times);
            Assert.Equal(new[] { 3 }, loaded.Week.Where(n => n.Value).Select(n => n.Index));
            Assert.Equal(7, loaded.Week.Count());
            Assert.Equal("Gate", loaded.Devices.Single().Name);
            Assert.Equal(4370, loaded.Devices.Single().Port);
            Assert.Equal(IPv4.Parse("127.0.0.1"), loaded.Devices.Single().Address);
            Assert.Equal(new DateTime(2025, 3, 20, 8, 30, 0), loaded.Devices.Single().LastSeen);
            Assert.Equal(DayOfWeek.Monday, loaded.Devices.Single().Day);
            Assert.Null(loaded.Message);
            // The file is deleted so a later run's LoadData does not read these values.
            File.Delete(file);
        }

        [Fact]
        public void MissingValuesTakeTheirDefaultsAsNewObjects()
        {
            var first = new TestSettings();
            // Port=80 overrides the default, and the Unknown key is skipped without an error.
            first.LoadData(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("Port=80\nUnknown=1\n")));
            var second = new TestSettings();
            second.LoadData(null);

            Assert.Equal((ushort)80, first.Port);
            Assert.Equal("Data Source=.;Integrated Security=True", first.ConnectionString);
            Assert.Null(first.ServerIP);
            Assert.Equal(new[] { TimeSpan.FromHours(20) }, first.Times);
            // Each instance gets a new default list, so adding to one list never changes another
            // instance.
            Assert.NotSame(first.Times, second.Times);
            Assert.True(first.Week.All(n => !n.Value));
        }

        [Fact]
        public void XmlSettingsRoundTrip()
        {
            var settings = new XmlTestSettings { Names = new List<string> { "a", "b<c>" } };
            var stream = new MemoryStream();
            // SaveData writes to the given stream. Loading reads from a copy of its bytes because
            // the stream's position is at the end.
            settings.SaveData(stream);
            var loaded = new XmlTestSettings();
            loaded.LoadData(new MemoryStream(stream.ToArray()));
            // Each entry is a "Name=" line holding the DataContractSerializer XML for the list.
            Assert.StartsWith("Names=<ArrayOfstring", System.Text.Encoding.UTF8.GetString(stream.ToArray()));
            // "b<c>" survives the XML escaping.
            Assert.Equal(new[] { "a", "b<c>" }, loaded.Names);
        }
    }
}
