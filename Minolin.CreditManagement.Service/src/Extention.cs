/*
 * Extension helpers used across the service. ToTimeSpan and ToShort convert between a 16-bit count
 * and a TimeSpan in a chosen unit. Serialize and Deserialize turn an object graph into bytes and
 * back with BinaryFormatter. ComputeHash produces a SHA-1 digest of a string's UTF-8 bytes.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Minolin.CreditManagement.ClientSocket;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Minolin.CreditManagement.Service
{
    public static class Extention
    {
        public enum Type
        {
            Second = 0,
            Minute = 1,
            Hour = 2,
            Day = 3,
        }
        /// <summary>
        /// Reads value as a count of the chosen unit. A value outside the enum gives TimeSpan.Zero.
        /// </summary>
        public static TimeSpan ToTimeSpan(this Int16 value, Type sourceType = Type.Second)
        {
            switch (sourceType)
            {
                case Type.Second:
                    return new TimeSpan(0, 0, value);
                case Type.Minute:
                    return new TimeSpan(0, value, 0);
                case Type.Hour:
                    return new TimeSpan(value, 0, 0);
                case Type.Day:
                    return new TimeSpan(value, 0, 0, 0);
                default:
                    return new TimeSpan();
            }
        }
        /// <summary>
        /// Folds days, hours, minutes and seconds into the chosen unit, dropping any smaller
        /// remainder. The Int16 cast keeps only 16 bits unless overflow checking is on, so 10 hours
        /// in seconds (36000) becomes -29536.
        /// </summary>
        public static Int16 ToShort(this TimeSpan value, Type sourceType = Type.Second)
        {
            switch (sourceType)
            {
                case Type.Second:
                    return (Int16)(((value.Days * 24 + value.Hours) * 60 + value.Minutes) * 60 + value.Seconds);
                case Type.Minute:
                    return (Int16)((value.Days * 24 + value.Hours) * 60 + value.Minutes);
                case Type.Hour:
                    return (Int16)(value.Days * 24 + value.Hours);
                case Type.Day:
                    return (Int16)(value.Days);
                default:
                    return 0;
            }
        }
        /// <summary>
        /// The whole object graph must be marked serializable, or BinaryFormatter throws.
        /// </summary>
        public static byte[] Serialize(this object obj)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            byte[] bytes = null;

            using (var stream = new MemoryStream())
            {
                binaryFormatter.Serialize(stream, obj);
                bytes = stream.ToArray();
            }

            return bytes;

        }
        /// <summary>
        /// The cast to T throws InvalidCastException when the stored type does not match.
        /// </summary>
        public static T Deserialize<T>(this byte[] array)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            T result;
            using (var stream = new MemoryStream(array))
            {
                result = (T)binaryFormatter.Deserialize(stream);
            }
            return result;

        }
        /// <summary>
        /// Returns a 20-byte SHA-1 digest. A null password makes GetBytes throw
        /// ArgumentNullException.
        /// </summary>
        public static byte[] ComputeHash(this string password)
        {
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            var sha1 = new SHA1Managed();
            return sha1.ComputeHash(passwordBytes);
        }
    }
}
