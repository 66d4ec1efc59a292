// Stand-in for the Virdi UNION Mifare wrapper (USB card writers that store fingerprint templates
// on Mifare cards). No native library or writer is reached: a writer is one a caller plugged in
// with InputDevice.Connect, and a card lies on it as sectors of 48 data bytes, each opened by the
// key the writer was given for it. Only the members the plug-ins call are present.
using System;
using System.Collections.Generic;
using System.Linq;
using Minolin.Utility.Fingerprint.Union;

namespace Minolin.Utility.Mifare.Union
{
    public enum UseKey
    {
        KeyA,
        KeyB,
    }

    public class SmartCardKey
    {
        public UseKey Key { get; set; }
        public byte[] Value { get; set; }
    }

    public class UCBioApi
    {
        static readonly List<InputDevice> prvConnected = new List<InputDevice>();

        public InputDevice[] GetConnectedDevices()
        {
            lock (prvConnected)
                return prvConnected.ToArray();
        }

        /// <summary>A card writer with the card on it.</summary>
        public class InputDevice
        {
            public const int SectorLength = 48;

            public InputDevice(string name, SmartCardKey cardKey, int sectorCount)
            {
                Name = name;
                CardKey = cardKey;
                Sectors = new byte[sectorCount][];
            }

            public string Name { get; private set; }
            /// <summary>The key that opens every sector of the card on the writer.</summary>
            public SmartCardKey CardKey { get; private set; }
            /// <summary>The card's sectors as last written; null where nothing was written.</summary>
            public byte[][] Sectors { get; private set; }

            public void Connect()
            {
                lock (prvConnected)
                    prvConnected.Add(this);
            }

            /// <summary>
            /// Writes the data over the sectors in order, each opened with its own key. Fails,
            /// writing nothing, when a key does not open its sector or the data outgrows the keys.
            /// </summary>
            public ApiReturn WriteSmartCard(SmartCardKey[] keys, byte[] data)
            {
                int count = (data.Length + SectorLength - 1) / SectorLength;
                if (count > keys.Length || count > Sectors.Length)
                    return ApiReturn.Error;
                if (keys.Take(count).Any(n => n.Key != CardKey.Key || n.Value == null || !n.Value.SequenceEqual(CardKey.Value)))
                    return ApiReturn.Error;
                for (int i = 0; i < count; i++)
                {
                    var sector = new byte[SectorLength];
                    Array.Copy(data, i * SectorLength, sector, 0, Math.Min(SectorLength, data.Length - i * SectorLength));
                    Sectors[i] = sector;
                }
                return ApiReturn.Ok;
            }
        }
    }
}
