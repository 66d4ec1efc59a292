/*
 * Writes an employee's fingerprints to a smart card through the card-writing local plug-in. Create
 * loads the plug-in and checks that the factory lists only its one key; Fingers builds a
 * fingerprint record. Each test extracts that record into ten slots indexed by finger ID, then
 * writes the slots to a card held by an in-process input device, whose Sectors show the bytes
 * written. The card starts with the employee code as a 32-bit integer and a 16-bit template
 * length. Templates follow from offset 32, 400 bytes each, in slot order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minolin.DeviceConsole.UI.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using Xunit;
using Mifare = Minolin.Utility.Mifare.Union;

namespace Minolin.DeviceConsole.PlugIns.Tests
{
    public class CardWriterTests
    {
        /// <summary>
        /// The full type name, which the factory reports as the plug-in's key.
        /// </summary>
        private const string Key = "Minolin.DeviceConsole.PlugIn.WriteSmartCardFinger.WriteSmartCardFingerPlugIn";

        private static ILocalWriteCardFinger Create()
        {
            // PlugInFolders.With copies the assembly into a new temporary folder on every call, so
            // each test loads its own copy.
            var factory = new LocalWriteCardFingerPlugInFactory(PlugInFolders.With("PlugIn", "Minolin.DeviceConsole.PlugIn.WriteSmartCardFinger.dll"));
            factory.QueryPlugIns();
            Assert.Equal(new[] { Key }, factory.GetPlugIns());
            return factory.CreatePlugInInstance(Key);
        }

        /// <summary>An employee's fingerprint record holding the given fingers, 400 bytes each.</summary>
        private static IdentificationInfo Fingers(params byte[] fingerIDs)
        {
            var data = new FingerprintData();
            foreach (var id in fingerIDs)
                data.Fingers.Add(new FingerBlock { FingerID = (FingerID)id, Template = Enumerable.Repeat(id, 400).ToArray() });
            // The record's own user ID is 5. The tests pass the employee code separately to
            // ExtractFinger and WriteCard, and that code is what lands on the card.
            return new IdentificationInfo { IdentificationType = IdentificationType.Finger, IdentificationData = new UCBioApi().ConvertToArray(data, 5) };
        }

        [Fact]
        public void FingersOfAnEmployeeAreWrittenOntoTheCard()
        {
            // The card opens only with key B holding these six bytes; the sector keys built below
            // carry the same value.
            var cardKey = new Mifare.SmartCardKey { Key = Mifare.UseKey.KeyB, Value = new byte[] { 1, 2, 3, 4, 5, 6 } };
            // 40 matches the 40 sector keys built for this card below.
            var writer = new Mifare.UCBioApi.InputDevice("Virdi FOH02 writer", cardKey, 40);
            writer.Connect();
            var plugIn = Create();

            plugIn.QueryDevices(out List<LocalDeviceKey> devices);
            // StartsWith, because the plug-in may report the device under a longer name than the
            // one it was created with.
            var device = devices.Single(n => n.DeviceName.StartsWith("Virdi FOH02 writer"));
            // Fingers 2 and 7 land in slots 1 and 6, so the slot is the finger ID minus one.
            Assert.Equal(Result.Ok, plugIn.ExtractFinger(Fingers(2, 7), 1001, out byte[][] fingers));
            // One slot a finger, by finger ID.
            Assert.Equal(new[] { 1, 6 }, Enumerable.Range(0, 10).Where(i => fingers[i] != null));
            Assert.Equal(Enumerable.Repeat((byte)7, 400), fingers[6]);

            // Only the filled slots are passed here, so the two templates are written one after
            // the other.
            var templates = fingers.Where(n => n != null).ToArray();
            // KeyType 1, with the card's value, for every sector from 0 to 39.
            var keys = Enumerable.Range(0, 40).Select(i => new SmartCardKey { SectorNumber = (byte)i, KeyType = 1, Value = cardKey.Value }).ToList();
            Assert.Equal(Result.Ok, plugIn.WriteCard(device, 1001, keys, templates));
            // Unwritten sectors are null and are skipped; the rest are joined into one byte
            // sequence in sector order.
            var card = writer.Sectors.Where(n => n != null).SelectMany(n => n).ToArray();
            Assert.Equal(1001, BitConverter.ToInt32(card, 0));
            Assert.Equal(400, BitConverter.ToInt16(card, 4));
            // Finger 2's template starts at 32 and finger 7's at 432, that is 32 plus 400.
            Assert.Equal(Enumerable.Repeat((byte)2, 400), card.Skip(32).Take(400));
            Assert.Equal(Enumerable.Repeat((byte)7, 400), card.Skip(432).Take(400));

            // Key type 0 asks for key A, which does not open this card.
            keys.ForEach(n => n.KeyType = 0);
            Assert.Equal(Result.NotOk, plugIn.WriteCard(device, 1001, keys, templates));
            // A device ID that QueryDevices never reported gives Result.Device.
            Assert.Equal(Result.Device, plugIn.WriteCard(new LocalDeviceKey { DeviceID = 99 }, 1001, keys, templates));
        }

        [Fact]
        public void FingersTheEmployeeLacksAreWrittenAsEmptySlots()
        {
            var cardKey = new Mifare.SmartCardKey { Key = Mifare.UseKey.KeyB, Value = new byte[] { 6, 5, 4, 3, 2, 1 } };
            var writer = new Mifare.UCBioApi.InputDevice("Virdi FOH02 slots", cardKey, 90);
            writer.Connect();
            var plugIn = Create();
            plugIn.QueryDevices(out List<LocalDeviceKey> devices);
            // Only finger 2 is present, so slot 1 is filled and the other nine slots are null; the
            // whole ten-slot array is passed on.
            plugIn.ExtractFinger(Fingers(2), 1002, out byte[][] fingers);
            var keys = Enumerable.Range(0, 90).Select(i => new SmartCardKey { SectorNumber = (byte)i, KeyType = 1, Value = cardKey.Value }).ToList();

            Assert.Equal(Result.Ok, plugIn.WriteCard(devices.Single(n => n.DeviceName.StartsWith("Virdi FOH02 slots")), 1002, keys, fingers));
            var card = writer.Sectors.Where(n => n != null).SelectMany(n => n).ToArray();
            // The empty slot 0 becomes 400 zero bytes at offset 32, which pushes finger 2 to 432,
            // so slot positions are kept on the card.
            Assert.Equal(new byte[400], card.Skip(32).Take(400));
            Assert.Equal(Enumerable.Repeat((byte)2, 400), card.Skip(432).Take(400));
        }

        [Fact]
        public void ARecordThatIsNoFingerprintGivesNoFingers()
        {
            // Ten zero bytes are not a fingerprint record, so extraction answers NotOk and leaves
            // the out array null.
            Assert.Equal(Result.NotOk, Create().ExtractFinger(new IdentificationInfo { IdentificationData = new byte[10] }, 1, out byte[][] fingers));
            Assert.Null(fingers);
        }
    }
}
