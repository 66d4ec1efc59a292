/*
 * Loads the shared test plug-in assembly through LocalWriteCardFingerPlugInFactory from a fresh
 * folder. It checks that only the card writer is offered, that the writer lists its device and
 * that a write is accepted only for that device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Minolin.DeviceConsole.UI.PlugIn;
using Xunit;

namespace Minolin.DeviceConsole.Contracts.Tests
{
    public class UIPlugInSdkTests
    {
        [Fact]
        public void CardWriterFactoryLoadsOnlyWritersAndCreatesOneByItsKey()
        {
            const string plugInFile = "Minolin.DeviceConsole.Contracts.Tests.PlugIn.dll";
            // A GUID in the name gives the test its own folder holding just this one assembly.
            var folder = Path.Combine(Path.GetTempPath(), "ConsolePlugIns" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIns", plugInFile), Path.Combine(folder, plugInFile));
            var factory = new LocalWriteCardFingerPlugInFactory(folder);
            factory.QueryPlugIns();

            // The same assembly holds a device plug-in; the writer factory sees only the writer.
            Assert.Equal(new[] { "TestCardWriter" }, factory.GetPlugIns());
            ILocalWriteCardFinger writer = factory.CreatePlugInInstance("TestCardWriter");
            Assert.Equal(Result.Succeed, writer.QueryDevices(out List<LocalDeviceKey> devices));
            var device = Assert.Single(devices);
            var template = new[] { new byte[] { 1, 2, 3 } };
            Assert.Equal(Result.Succeed, writer.WriteCard(device, 7, new List<SmartCardKey>(), template));
            // Device ID 9 is not the one QueryDevices listed, so the writer refuses it.
            Assert.Equal(Result.InvalidDeviceKey, writer.WriteCard(new LocalDeviceKey { DeviceID = 9 }, 7, new List<SmartCardKey>(), template));
        }
    }
}
