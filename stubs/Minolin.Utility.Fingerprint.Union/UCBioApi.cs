// Stand-in for the Virdi UCBioBSP fingerprint API behind the Minolin.Utility.Fingerprint.Union
// wrapper (USB readers, template conversion, 1:1 and 1:N matching). No native library or reader
// is reached. A template record is this stand-in's own layout: a 56-byte header (user ID,
// format, finger count, then finger ID and template length of each finger) and the templates
// one after another. Matching compares templates byte by byte. A reader is one that a caller
// plugged in with InputDevice.Connect and given fingers to with Present.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Minolin.Utility.Fingerprint.Union
{
    public enum TemplateFormat : byte
    {
        UNION_400 = 0,
        ISO_500 = 1,
        ISO_600 = 2,

        UNION = UNION_400,
        Union = UNION_400,
        RAW = 3,
        ISOFull = 4,
        ISO19784_1_2005 = ISO_500,
        ISO19794_2_2005 = ISO_600,
        ISO_19784_1_500 = ISO_500,
        ISO5 = ISO_500,
        ISO_19784_1_600 = ISO_600,
        ISO6 = ISO_600,
    }

    /// <summary>Bytes of one template in each format.</summary>
    public enum TemplateSize
    {
        size400 = 400,
        size500 = 500,
        size600 = 600,
    }

    /// <summary>The share of equal template bytes two fingers need to match, in tenths.</summary>
    public enum SecurityLevel
    {
        BelowNormal = 7,
        Normal = 8,
        Default = Normal,
    }

    public enum FingerID : byte
    {
        Unknown = 0,
        UNKNAWN = Unknown,
    }

    public enum ApiReturn
    {
        Successful = 0,
        Error = 1,

        Ok = Successful,
    }

    public class FingerBlock
    {
        public FingerID FingerID { get; set; }
        public byte[] Template { get; set; }

        /// <summary>The finger's template cut into its samples, in order.</summary>
        public TemplateInfo[] GetTemplateInfoes(int samplesPerFinger)
        {
            int length = Template.Length / Math.Max(samplesPerFinger, 1);
            return Enumerable.Range(0, Math.Max(samplesPerFinger, 1)).Select(n => new TemplateInfo(Template.Skip(n * length).Take(length).ToArray())).ToArray();
        }
    }

    /// <summary>Fingers of one person as the API holds them for conversion and matching.</summary>
    public class FingerprintData
    {
        public ulong UniqueID { get; set; }
        public List<FingerBlock> Fingers { get; } = new List<FingerBlock>();
        public List<byte[]> Images { get; } = new List<byte[]>();
    }

    public class TemplateInfo
    {
        readonly byte[] prvData;

        public TemplateInfo(byte[] data)
        {
            prvData = data;
        }

        public byte[] GetData() => prvData;
    }

    /// <summary>Fingers of one record in the exchange form.</summary>
    public class ExportData
    {
        internal readonly List<FingerBlock> Fingers = new List<FingerBlock>();

        public int FingerNumber => Fingers.Count;
        public int SamplesPerFinger { get; set; } = 1;

        public FingerBlock[] GetFingerInfo()
        {
            return Fingers.ToArray();
        }
    }

    /// <summary>Scope of the buffers a conversion hands out; managed arrays need no release.</summary>
    public class UnmanegedMemoryScope : IDisposable
    {
        public static UnmanegedMemoryScope Begin()
        {
            return new UnmanegedMemoryScope();
        }

        public void Dispose()
        {
        }
    }

    public class UCBioApi : IDisposable
    {
        public const int HeaderLength = 56;
        static readonly List<InputDevice> prvConnected = new List<InputDevice>();
        TemplateFormat prvFormat;

        public UCBioApi()
        {
            FastSearchEngine = new SearchEngine();
        }

        public SearchEngine FastSearchEngine { get; private set; }

        public void SetTemplateFormat(TemplateFormat format)
        {
            prvFormat = format;
        }

        public InputDevice[] GetConnectedDevices()
        {
            lock (prvConnected)
                return prvConnected.ToArray();
        }

        public FingerprintData ConvertToFingerprintData(byte[] record, UnmanegedMemoryScope scope)
        {
            var data = new FingerprintData();
            data.Fingers.AddRange(Read(record, out uint userID));
            return data;
        }

        public byte[] ConvertToArray(FingerprintData data, uint userID)
        {
            return Write(data.Fingers, userID, prvFormat);
        }

        public byte GetQuality(FingerprintData data)
        {
            return Quality(data.Fingers);
        }

        /// <summary>1:1 match at the normal level: any finger of one matches any of the other.</summary>
        public bool Equals(FingerprintData data1, FingerprintData data2)
        {
            return Match(data1, data2, SecurityLevel.Normal);
        }

        /// <summary>Two captures of one finger become one record holding both templates.</summary>
        public FingerprintData Combine(FingerprintData data1, FingerprintData data2, UnmanegedMemoryScope scope)
        {
            var data = new FingerprintData();
            data.Fingers.AddRange(data1.Fingers.Concat(data2.Fingers));
            data.Images.AddRange(data1.Images.Concat(data2.Images));
            return data;
        }

        public FingerprintData ConvertToFingerprintData(ExportData export)
        {
            var data = new FingerprintData();
            data.Fingers.AddRange(export.Fingers);
            return data;
        }

        /// <summary>A raw template of one finger in the given format as an export record.</summary>
        public static ExportData ConvertToExportData(byte[] template, TemplateFormat format, FingerID fingerID, UnmanegedMemoryScope scope)
        {
            var export = new ExportData();
            export.Fingers.Add(new FingerBlock { FingerID = fingerID, Template = template });
            return export;
        }

        /// <summary>Two raw captures of one finger as one export record.</summary>
        public static ExportData ConvertToExportData(byte[] template1, byte[] template2, TemplateFormat format, FingerID fingerID, UnmanegedMemoryScope scope)
        {
            var export = ConvertToExportData(template1, format, fingerID, scope);
            export.Fingers.Add(new FingerBlock { FingerID = fingerID, Template = template2 });
            return export;
        }

        public static ExportData ConvertToExportData(byte[] record, UnmanegedMemoryScope scope)
        {
            var export = new ExportData();
            export.Fingers.AddRange(Read(record, out uint userID));
            return export;
        }

        /// <summary>One export per finger, in record order.</summary>
        public static List<ExportData> Extract(ExportData export, UnmanegedMemoryScope scope)
        {
            return export.Fingers.Select(n => { var one = new ExportData(); one.Fingers.Add(n); return one; }).ToList();
        }

        public static ExportData Merge(List<ExportData> exports, UnmanegedMemoryScope scope)
        {
            var merged = new ExportData();
            merged.Fingers.AddRange(exports.SelectMany(n => n.Fingers));
            return merged;
        }

        public static byte[] ConvertToArray(ExportData export, uint userID)
        {
            return Write(export.Fingers, userID, TemplateFormat.UNION_400);
        }

        public static byte[] ConvertToArray(ExportData export)
        {
            return ConvertToArray(export, 0);
        }

        public static byte GetQuality(ExportData export)
        {
            return Quality(export.Fingers);
        }

        public void Dispose()
        {
            FastSearchEngine.ClearItems();
        }

        /// <summary>Share of non-zero bytes in the weakest template, 0 to 100.</summary>
        static byte Quality(List<FingerBlock> fingers)
        {
            if (fingers.Count == 0)
                return 0;
            return (byte)fingers.Min(n => n.Template.Length == 0 ? 0 : n.Template.Count(b => b != 0) * 100 / n.Template.Length);
        }

        internal static bool Match(FingerprintData data1, FingerprintData data2, SecurityLevel level)
        {
            return data1.Fingers.Any(a => data2.Fingers.Any(b => Match(a.Template, b.Template, level)));
        }

        static bool Match(byte[] template1, byte[] template2, SecurityLevel level)
        {
            int length = Math.Max(template1.Length, template2.Length);
            if (length == 0)
                return false;
            int same = 0;
            for (int i = 0; i < Math.Min(template1.Length, template2.Length); i++)
                if (template1[i] == template2[i])
                    same++;
            return same * 10 >= length * (int)level;
        }

        internal static byte[] Write(List<FingerBlock> fingers, uint userID, TemplateFormat format)
        {
            if (fingers.Count > 16)
                throw new ArgumentException("A record holds at most 16 fingers.");
            using (var stream = new MemoryStream())
            {
                var writer = new BinaryWriter(stream);
                writer.Write(userID);
                writer.Write((byte)format);
                writer.Write((byte)fingers.Count);
                foreach (var finger in fingers)
                {
                    writer.Write((byte)finger.FingerID);
                    writer.Write((ushort)finger.Template.Length);
                }
                writer.Write(new byte[HeaderLength - stream.Length]);
                foreach (var finger in fingers)
                    writer.Write(finger.Template);
                return stream.ToArray();
            }
        }

        internal static List<FingerBlock> Read(byte[] record, out uint userID)
        {
            if (record == null || record.Length < HeaderLength)
                throw new ArgumentException("Not a fingerprint record.");
            var reader = new BinaryReader(new MemoryStream(record));
            userID = reader.ReadUInt32();
            reader.ReadByte();
            int count = reader.ReadByte();
            var fingers = new List<FingerBlock>();
            var lengths = new List<int>();
            for (int i = 0; i < count; i++)
            {
                fingers.Add(new FingerBlock { FingerID = (FingerID)reader.ReadByte() });
                lengths.Add(reader.ReadUInt16());
            }
            reader.BaseStream.Position = HeaderLength;
            for (int i = 0; i < count; i++)
            {
                fingers[i].Template = reader.ReadBytes(lengths[i]);
                if (fingers[i].Template.Length != lengths[i])
                    throw new ArgumentException("The fingerprint record is cut short.");
            }
            return fingers;
        }

        /// <summary>1:N index of enrolled fingerprint data by unique ID.</summary>
        public class SearchEngine
        {
            readonly Dictionary<ulong, FingerprintData> prvItems = new Dictionary<ulong, FingerprintData>();

            public void AddItem(FingerprintData data)
            {
                prvItems[data.UniqueID] = data;
            }

            public void RemoveItem(ulong uniqueID)
            {
                prvItems.Remove(uniqueID);
            }

            public void ClearItems()
            {
                prvItems.Clear();
            }

            /// <summary>The ID of the first enrolled data matching at the level, or null.</summary>
            public ulong? First(FingerprintData data, SecurityLevel level)
            {
                foreach (var item in prvItems)
                    if (Match(item.Value, data, level))
                        return item.Key;
                return null;
            }
        }

        /// <summary>A USB reader. Connect plugs it in; Present lays a finger on it.</summary>
        public class InputDevice
        {
            readonly Queue<FingerprintData> prvFingers = new Queue<FingerprintData>();

            public InputDevice(string name, long serial)
            {
                Name = name;
                Serial = serial;
            }

            public string Name { get; private set; }
            public long Serial { get; private set; }

            public void Connect()
            {
                lock (prvConnected)
                    prvConnected.Add(this);
            }

            public void Present(FingerprintData finger)
            {
                lock (prvFingers)
                    prvFingers.Enqueue(finger);
            }

            /// <summary>Waits up to timeout ms for a finger; data stays null when none came.</summary>
            public ApiReturn Capture(int timeout, bool checkQuality, FingerID fingerID, ref FingerprintData data)
            {
                var end = DateTime.Now.AddMilliseconds(timeout);
                do
                {
                    lock (prvFingers)
                        if (prvFingers.Count > 0)
                        {
                            data = prvFingers.Dequeue();
                            foreach (var finger in data.Fingers)
                                finger.FingerID = fingerID;
                            return ApiReturn.Successful;
                        }
                    System.Threading.Thread.Sleep(10);
                }
                while (DateTime.Now < end);
                data = null;
                return ApiReturn.Error;
            }

            public ApiReturn ReadSerial(out long? serial)
            {
                serial = Serial;
                return ApiReturn.Successful;
            }
        }
    }
}
