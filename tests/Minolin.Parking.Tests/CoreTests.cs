/*
 * Tests parts of Minolin.Core that the parking service uses. They check that the licence reader
 * reports no licence on a machine without one, and that FileSettings saves and loads a JSON
 * settings class and parses key=value text. A last test checks that LoggerClient writes only lines
 * at or above its configured level to its trace file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Configuration;
using Minolin.Core;
using Minolin.MicroService.Logger;
using Minolin.MicroService.LoggerClient.Classes;
using Xunit;

namespace Minolin.Parking.Tests
{
    public class CoreTests
    {
        [Fact]
        public void LicenceReaderFindsNoLicenceHere()
        {
            // The parking service's product and ability length; on Linux there is no registry or SystemClient.dll.
            Assert.Equal(HResult.NotActivated, ActivationHelper.GetAbilitiesLimitations(65798, 12, out var abilities, out var limitations));
            Assert.Null(abilities);
            Assert.Null(limitations);
            // The serial number read fails the same way, with InvalidSerial and a null serial.
            Assert.Equal(AResult.InvalidSerial, ActivationHelper.GetSerialNoOne(65798, out var serial));
            Assert.Null(serial);
        }

        /// <summary>
        /// IniFile names the settings file and Serialization picks JSON, the format the round trip
        /// below writes and reads.
        /// </summary>
        [IniFile("StationSettings")]
        [Serialization(SerializationType.Json)]
        public class StationSettings : FileSettings
        {
            public long? SelectedParkingID { get => GetValue<long?>(); set => SetValue(value); }
            /// <summary>
            /// This default is what PosIP gives when no value has been loaded, as the fresh
            /// instance below shows.
            /// </summary>
            [Default("127.0.0.1")]
            public string PosIP { get => GetValue<string>(); set => SetValue(value); }
            public bool? RegisterAutoLog { get => GetValue<bool?>(); set => SetValue(value); }
        }

        [Fact]
        public void FileSettingsSaveAndLoadAsJson()
        {
            var fresh = new StationSettings();
            fresh.LoadData(null);
            Assert.Equal("127.0.0.1", fresh.PosIP);

            var settings = new StationSettings { SelectedParkingID = 3, PosIP = "10.0.0.9", RegisterAutoLog = true };
            // SaveData writes the file and a new instance's LoadData reads it back. The nullable
            // long and bool come back with their types.
            settings.SaveData();
            var loaded = new StationSettings();
            loaded.LoadData();

            Assert.Equal(3, loaded.SelectedParkingID);
            Assert.Equal("10.0.0.9", loaded.PosIP);
            Assert.True(loaded.RegisterAutoLog);
        }

        [Fact]
        public void FileSettingsTextKeepsEqualsSignsAndSkipsEmptyLines()
        {
            // Each line is split at its first '=' only, so "a=b" stays whole, and the empty line
            // between the two entries adds no key.
            var values = FileSettings.Deserialize("PosIP=a=b" + Environment.NewLine + Environment.NewLine + "RegisterAutoLog=True");

            Assert.Equal("a=b", values["PosIP"]);
            Assert.Equal("True", values["RegisterAutoLog"]);
        }

        [Fact]
        public void LoggerClientWritesLinesAtOrAboveItsLevelToTheTraceFile()
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["Log:EnableLogging"] = "true",
                ["Log:LoggingLevel"] = "Warning",
            }).Build();
            // The trace file is deleted first, so the checks see only this test's lines.
            var file = Path.Combine(AppContext.BaseDirectory, "Trace Log.log");
            File.Delete(file);
            var logger = new LoggerClient(new LoggerClientSettings(configuration));

            // Verbose is below the Warning level set above, so this line is not written.
            logger.AddLog(new ServiceLog { Source = "Gate", Description = "plate read" }, LoggingLevel.Verbose);
            // With no level given, this entry is written as Error, and the ServiceLog is written
            // as JSON after the level tag.
            logger.AddLog(new ServiceLog { Source = "Gate", Description = "relay failed" });
            // The exception's message is written along with the Warning line.
            logger.AddLog("pos offline", new TimeoutException("no answer"), LoggingLevel.Warning);

            var text = File.ReadAllText(file);
            Assert.DoesNotContain("plate read", text);
            Assert.Contains("[Error] {", text);
            Assert.Contains("\"Description\":\"relay failed\"", text);
            Assert.Contains("[Warning] pos offline", text);
            Assert.Contains("no answer", text);
        }
    }
}
