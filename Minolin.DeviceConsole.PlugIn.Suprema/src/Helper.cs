/*
 * Extension methods turn arrays of fingerprint or face templates into one byte array and back.
 * Both use the same `BinaryWriter`/`BinaryReader` layout: an Int32 item count, then per item two
 * small fields, an Int32 data length and the data bytes. The reader takes each small field as a
 * single byte. So one item with 3 data bytes packs to 4 + 1 + 1 + 4 + 3 = 13 bytes when those
 * fields are bytes. Each `To...` reader expects input produced by the matching `ToByte` writer.
 */
using Minolin.Utility.Fingerprint.Suprema;
using System.IO;

namespace Minolin.DeviceConsole.PlugIn.Suprema
{
    static class Helper
    {
        public static byte[] ToByte(this Fingerprint[] fingers)
        {
            byte[] lvFingers;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryWriter bw = new BinaryWriter(ms);

                // Count prefix tells the reader how many records to allocate; an empty array
                // yields just these 4 bytes.
                bw.Write(fingers.Length);
                for (int i = 0; i < fingers.Length; i++)
                {
                    bw.Write(fingers[i].flag);
                    bw.Write(fingers[i].index);
                    // Length prefix lets the reader know where this template's bytes end; a null
                    // `data` throws here.
                    bw.Write(fingers[i].data.Length);
                    bw.Write(fingers[i].data);
                }
                lvFingers = ms.ToArray();
            }
            return lvFingers;
        }

        public static Fingerprint[] ToFingerprints(this byte[] datas)
        {
            Fingerprint[] lvFingers;
            using (MemoryStream ms = new MemoryStream(datas))
            {
                BinaryReader br = new BinaryReader(ms);
                // Input shorter than 4 bytes throws `EndOfStreamException`; a truncated record can
                // still make `ReadBytes` return fewer bytes than the stored length.
                int fingerCount = br.ReadInt32();
                lvFingers = new Fingerprint[fingerCount];
                for (int i = 0; i < fingerCount; i++)
                {
                    lvFingers[i] = new Fingerprint();
                    lvFingers[i].flag = br.ReadByte();
                    lvFingers[i].index = br.ReadByte();
                    int length = br.ReadInt32();
                    lvFingers[i].data = br.ReadBytes(length);
                }
            }
            return lvFingers;
        }

        /// <summary>
        /// Same layout as fingerprints, with `templateIndex` and `faceIndex` in the two small
        /// fields.
        /// </summary>
        public static byte[] ToByte(this Face[] faces)
        {
            byte[] lvFingers;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryWriter bw = new BinaryWriter(ms);

                bw.Write(faces.Length);
                for (int i = 0; i < faces.Length; i++)
                {
                    bw.Write(faces[i].templateIndex);
                    bw.Write(faces[i].faceIndex);
                    bw.Write(faces[i].data.Length);
                    bw.Write(faces[i].data);
                }
                lvFingers = ms.ToArray();
            }
            return lvFingers;
        }

        public static Face[] ToFaces(this byte[] datas)
        {
            Face[] lvFingers;
            using (MemoryStream ms = new MemoryStream(datas))
            {
                BinaryReader br = new BinaryReader(ms);
                int fingerCount = br.ReadInt32();
                lvFingers = new Face[fingerCount];
                for (int i = 0; i < fingerCount; i++)
                {
                    lvFingers[i] = new Face();
                    // Field order must match `ToByte(Face[])`, or template and face indexes swap.
                    lvFingers[i].templateIndex = br.ReadByte();
                    lvFingers[i].faceIndex = br.ReadByte();
                    int length = br.ReadInt32();
                    lvFingers[i].data = br.ReadBytes(length);
                }
            }
            return lvFingers;
        }
    }
}
