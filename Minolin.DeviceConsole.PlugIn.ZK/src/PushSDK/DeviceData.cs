/*
 * Parses records uploaded by a device into string field maps, which the subclasses read through
 * typed properties. Text records go through Initialize(String): fields are separated by tabs, and
 * each field is key=value with the key lowercased; a field without '=' is stored under its
 * position. AttendancePhoto alone uses Initialize(Stream), which splits binary input at the first
 * zero byte into a header of newline-separated key=value lines and the raw image bytes. Getters
 * parse again on every read, so a missing key throws KeyNotFoundException and malformed text
 * throws a parse exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public abstract class DeviceData
    {
        /// <summary>
        /// Null until one of the Initialize overloads runs; keys are lowercased names or decimal
        /// positions.
        /// </summary>
        protected Dictionary<String, String> DataFields { get; private set; }

        protected Byte[] AttPhoto { get; private set; }

        public void Initialize(Stream data)
        {
            // Each overload rejects the other record kind, so this binary path serves
            // AttendancePhoto only.
            if (!(this is AttendancePhoto))
                throw new InvalidOperationException();

            MemoryStream str = new MemoryStream();
            MemoryStream imgStr = new MemoryStream();

            Byte[] buffer = new byte[1];
            bool iszero = false;

            // Reads one byte at a time; the first zero byte is dropped as the separator, and every
            // byte after it, later zeros included, goes to the image.
            while (data.Read(buffer, 0, 1) > 0)
            {
                if (!iszero && buffer[0] == 0)
                {
                    iszero = true;
                }
                else if (iszero)
                {
                    imgStr.Write(buffer, 0, 1);
                }
                else
                {
                    str.Write(buffer, 0, 1);
                }
            }
            buffer = str.ToArray();
            str.Dispose();

            string x = Encoding.ASCII.GetString(buffer, 0, buffer.Length);
            // Lines are split on '\n' only, so a '\r' before it stays at the end of the value.
            String[] fields = x.Split('\n');
            
            DataFields = new Dictionary<string, string>();
            for(int i=0;i<fields.Length;i++)
            {
                // Unlike the text path, this splits on every '=', so "a=b=c" stores only "b";
                // Dictionary.Add throws ArgumentException if a key repeats, e.g. two "size="
                // lines.
                String[] tmp = fields[i].Split('=');
                if (tmp.Length == 1)
                {
                    DataFields.Add(i.ToString(), tmp[0]);
                }
                else
                {
                    DataFields.Add(tmp[0].ToLower(), tmp[1]);
                }
            }

            AttPhoto = imgStr.ToArray();
            imgStr.Dispose();

        }

        public void Initialize(String data)
        {
            if (this is AttendancePhoto)
                throw new InvalidOperationException();

            DataFields = new Dictionary<string, string>();

            if (data == null)
                throw new ArgumentNullException("data");

            String[] tmpFields = data.Split('\t');
            for (int i = 0; i < tmpFields.Length; i++)
            {
                // Splitting into at most two parts keeps '=' inside values: "name=a=b" gives name
                // mapped to "a=b".
                String[] dt = tmpFields[i].Split(new char[] { '=' }, 2);

                if (dt.Length == 1)
                {
                    // A field without '=' is keyed by its tab index, e.g. "12\t0" gives "0" mapped
                    // to "12" and "1" mapped to "0".
                    DataFields.Add(i.ToString(), dt[0]);
                }
                else
                {
                    DataFields.Add(dt[0].ToLower(), dt[1]);
                }
            }
        }
    }


    public class UserInfo : DeviceData
    {

        public Int64 UserID
        {
            get
            {
                // Field text "USER PIN=5" is lowercased to key "user pin"; the space survives
                // because only tabs split fields.
                return Int64.Parse(DataFields["user pin"]);
            }
        }

        public String Name
        {
            get
            {
                return DataFields["name"];
            }
        }

        public String Password
        {
            get
            {
                return DataFields["password"];
            }
        }

        public String Card
        {
            get
            {
                return DataFields["card"];
            }
        }

        public String Group
        {
            get
            {
                return DataFields["grp"];
            }
        }

    }

    public class FingerprintData : DeviceData
    {
        public Int64 UserID
        {
            get
            {
                return Int64.Parse(DataFields["fp pin"]);
            }
        }

        public Int32 FingerprintID
        {
            get
            {
                return Int32.Parse(DataFields["fid"]);
            }
        }

        public Boolean IsValid
        {
            get
            {
                // A numeric flag is true when nonzero; otherwise Boolean.Parse accepts only "True"
                // or "False" in any case.
                String valid = DataFields["valid"];
                Int32 number;
                return Int32.TryParse(valid, out number) ? number != 0 : Boolean.Parse(valid);
            }
        }

        public Byte[] FingerprintImage
        {
            get
            {
                // Decoded from Base64 on every read, so each access returns a new array; invalid
                // Base64 throws FormatException.
                return Convert.FromBase64String(DataFields["tmp"]);
            }
        }
    }

    public class OperationLogData : DeviceData
    {
        /// <summary>
        /// Used only for AdministratorID and DateTime; the other getters here parse with the
        /// current culture.
        /// </summary>
        static CultureInfo culture = new CultureInfo("en");

        public Int32 OperationCode
        {
            get
            {
                // Positional fields: tab field 1 is the operation code, 2 the administrator, 3 the
                // time and 4 to 7 the objects; field 0 is not read.
                return Int32.Parse(DataFields["1"]);
            }
        }

        public Int32 AdministratorID
        {
            get
            {
                return Int32.Parse(DataFields["2"], culture);
            }
        }

        public DateTime DateTime
        {
            get
            {
                return DateTime.Parse(DataFields["3"], culture);
            }
        }

        public Int32 Object1
        {
            get
            {
                return Int32.Parse(DataFields["4"]);
            }
        }

        public Int32 Object2
        {
            get
            {
                return Int32.Parse(DataFields["5"]);
            }
        }

        public Int32 Object3
        {
            get
            {
                return Int32.Parse(DataFields["6"]);
            }
        }

        public Int32 Object4
        {
            get
            {
                return Int32.Parse(DataFields["7"]);
            }
        }

    }

    public class UserPictureData : DeviceData
    {
        public Int64 UserID
        {
            get
            {
                return Int64.Parse(DataFields["userpic pin"]);
            }
        }

        public String FileName
        {
            get
            {
                return DataFields["filename"];
            }
        }

        public Int32 Size
        {
            get
            {
                return Int32.Parse(DataFields["size"]);
            }
        }

        public Byte[] Image
        {
            get
            {
                return Convert.FromBase64String(DataFields["content"]);
            }
        }
    }

    public class FaceData : DeviceData
    {

        public Int64 UserID
        {
            get
            {
                return Int64.Parse(DataFields["face pin"]);
            }
        }

        public Int32 FaceID
        {
            get
            {
                return Int32.Parse(DataFields["fid"]);
            }
        }

        public Int32 Size
        {
            get
            {
                return Int32.Parse(DataFields["size"]);
            }
        }

        public Boolean IsValid
        {
            get
            {
                String valid = DataFields["valid"];
                Int32 number;
                // Works the same way as FingerprintData.IsValid: "0" gives false, "2" gives true,
                // and "TRUE" gives true.
                return Int32.TryParse(valid, out number) ? number != 0 : Boolean.Parse(valid);
            }
        }

        public Byte[] FaceImage
        {
            get
            {
                return Convert.FromBase64String(DataFields["tmp"]);
            }
        }

    }

    public class AttendanceData : DeviceData
    {

        public Int64 UserID
        {
            get
            {
                // Keys 0 to 4 are tab positions, e.g. "7\t<time>\t0\t1\t0" gives UserID 7, Type
                // ClockIn, VerificationMode Fingerprint and WorkCode "0".
                return Int64.Parse(DataFields["0"]);
            }
        }

        public DateTime DateTime
        {
            get
            {
                // Parses with the current culture, unlike OperationLogData.DateTime.
                return DateTime.Parse(DataFields["1"]);
            }
        }

        public AttendanceType Type
        {
            get
            {
                // Ignores case; numeric text maps by value, so "1" is ClockOut.
                return (AttendanceType)Enum.Parse(typeof(AttendanceType), DataFields["2"], true);
            }
        }

        public VerificationMode VerificationMode
        {
            get
            {
                // A number with no named member, such as "3", still parses into an unnamed
                // VerificationMode value.
                return (VerificationMode)Enum.Parse(typeof(VerificationMode), DataFields["3"], true);
            }
        }

        public String WorkCode
        {
            get
            {
                return DataFields["4"];
            }
        }

    }

    /// <summary>
    /// Filled only through Initialize(Stream); header keys are lowercased, so "SN=..." is read by
    /// SerialNumber.
    /// </summary>
    public class AttendancePhoto : DeviceData
    {

        public String SerialNumber
        {
            get
            {
                return DataFields["sn"];
            }
        }

        public Int32 Size
        {
            get
            {
                return Int32.Parse(DataFields["size"]);
            }
        }

        public String FileName
        {
            get
            {
                return DataFields["pin"];
            }
        }

        public Boolean IsRealTime
        {
            get
            {
                // Case-sensitive: only the exact text "realupload" counts as real time.
                return DataFields["cmd"] == "realupload";
            }
        }

        public Byte[] Image
        {
            get
            {
                // Returns the stored array itself, so every caller shares the same instance.
                return AttPhoto;
            }
        }
    }
}
