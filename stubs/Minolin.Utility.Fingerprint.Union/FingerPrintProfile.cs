// Stand-in for the wrapper's reader of the fingerprint records that Virdi sensors keep, in the
// stand-in record layout of UCBioApi.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Minolin.Utility.Fingerprint.Union
{
    /// <summary>One person's fingers; enumerating it yields each finger with its ID and template.</summary>
    public class FingerPrintProfile : IEnumerable<FingerBlock>
    {
        readonly List<FingerBlock> prvFingers;

        FingerPrintProfile(List<FingerBlock> fingers, uint userID)
        {
            prvFingers = fingers;
            UserID = userID;
        }

        public uint UserID { get; set; }
        public int FingerprintCount => prvFingers.Count;

        public static FingerPrintProfile[] ImportFromVirdiSensor(Stream stream)
        {
            var record = new MemoryStream();
            stream.CopyTo(record);
            var fingers = UCBioApi.Read(record.ToArray(), out uint userID);
            return new[] { new FingerPrintProfile(fingers, userID) };
        }

        public byte[] GetBytes()
        {
            return UCBioApi.Write(prvFingers, UserID, TemplateFormat.UNION_400);
        }

        public IEnumerator<FingerBlock> GetEnumerator() => prvFingers.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
