/*
 * Generates captcha images from application settings, keeps each one's text in a bounded in-memory
 * store under an integer id, and encrypts strings or objects with Triple DES. GenerateCaptcha
 * creates the shared CaptchaManager on first use, builds a captcha through GetCaptcha, encodes it
 * as JPEG, and stores the bytes and text, returning the id with the image. Callers pass that id to
 * GetText to read the expected answer and to RemoveCaptcha to drop it. TripleDESCrypto produces
 * Base64 text whose decoded bytes end with the random key used for that message, and Decrypt
 * reverses this.
 */
using static Solmevel.Extention;
using LoggingLevel = Solmevel.LoggingLevel;
using Solmevel.Web;
using static Minolin.Time.Framework.Result;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace Minolin.Time.Silverlight.Web
{
    /// <summary>
    /// Data contract returned to clients, pairing the store id with the JPEG bytes of one captcha
    /// image.
    /// </summary>
    [DataContract]
    public class CaptchaImage
    {
        public CaptchaImage(int id,byte[] image)
        {
            ID = id;
            Image = image;
        }
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public byte[] Image { get; set; }
    }
    public static class CaptchaCreator
    {
        /// <summary>
        /// Guards the one-time creation of Manager in GenerateCaptcha.
        /// </summary>
        static object CapIDLock = new object();
        /// <summary>
        /// Serializes the reading of settings and the construction of each captcha in GetCaptcha.
        /// </summary>
        static object CaptchaLock = new object();
        /// <summary>
        /// Serializes the whole build, encode and store sequence in GenerateCaptcha, so only one
        /// captcha is generated at a time.
        /// </summary>
        static object CapDataLock = new object();
        /// <summary>
        /// Fixed-capacity store of captcha entries; once full, each new entry replaces the oldest
        /// one, and all access goes through a lock on the manager instance.
        /// </summary>
        class CaptchaManager
        {
            class CaptchaItem
            {
                /// <summary>
                /// Position in insertion order: 0 is the oldest entry, Count - 1 the newest, kept
                /// contiguous by Add and Remove.
                /// </summary>
                public int Index { get; set; }

                public byte[] Data { get; set; }
                /// <summary>
                /// Id handed to callers, used by Remove and GetText for lookup.
                /// </summary>
                public int Key { get; set; }
                public string Text { get; set; }
            }

            List<CaptchaItem> prvData;
            int prvMaxCapacity;
            int prvLast;

            /// <summary>
            /// The list is created with room for twice the capacity, although Add never lets it
            /// grow past capacity.
            /// </summary>
            public CaptchaManager(int capacity)
            {
                prvMaxCapacity = capacity;
                prvData = new List<CaptchaItem>(capacity * 2);
                prvLast = 0;
            }

            /// <summary>
            /// Ids count up from 1; after int.MaxValue the next id is 0, and counting starts again
            /// from there.
            /// </summary>
            int GetID()
            {
                if (prvLast == int.MaxValue)
                {
                    prvLast = 0;
                }
                else
                {
                    prvLast++;
                }
                return prvLast;
            }
            public int Add(byte[] data, string text)
            {
                var key = GetID();
                CaptchaItem nitem;
                lock (this)
                {
                    // Full store: every Index is shifted down by one, so the oldest entry falls to
                    // -1 and its slot gets the new item with the top Index. With capacity 3 and
                    // indices 0, 1, 2, they become -1, 0, 1, and the -1 slot receives the new
                    // entry at 2.
                    if (prvData.Count == prvMaxCapacity)
                    {
                        nitem = new CaptchaItem{ Data = data, Index = prvMaxCapacity - 1, Key = key, Text = text };
                        prvData.ForEach(n => n.Index--);
                        prvData[prvData.IndexOf(n => n.Index == -1)] = nitem;
                    }
                    else
                    {
                        // Not full yet: the new entry is appended with Index equal to the current
                        // count, which keeps indices 0 to Count - 1.
                        nitem = new CaptchaItem { Data = data, Index = prvData.Count, Key = key, Text = text };
                        prvData.Add(nitem);
                    }

                }
                return key;
            }
            public void Remove(int key)
            {
                lock (this)
                {
                    // Takes out the entry with this key; an unknown key leaves the list unchanged.
                    var item = prvData.RemoveBy(n => n.Key == key).FirstOrDefault();
                    if (item != null)
                    {
                        // Closes the gap in the order, so removing Index 1 from 0, 1, 2 leaves 0,
                        // 1.
                        prvData.Where(n => n.Index > item.Index).ForEach(m => m.Index--);
                    }
                }
            }
            /// <summary>
            /// Returns the stored answer for the key, or null when the key was never issued, has
            /// been removed, or was pushed out by newer entries.
            /// </summary>
            public string GetText(int key)
            {
                lock (this)
                {
                    var item = prvData.FirstOrDefault(n => n.Key == key);
                    if(item!=null)
                        return item.Text;
                    return null;
                }
            }
        }

        /// <summary>
        /// Created on the first GenerateCaptcha call; stays null until then, and RemoveCaptcha and
        /// GetText check for that.
        /// </summary>
        static CaptchaManager Manager;
        /// <summary>
        /// Reads every captcha setting from appSettings on each call, so configuration changes take
        /// effect for the next image. Any setting that is missing or fails to parse falls back to
        /// the default written beside it.
        /// </summary>
        static Solmevel.Web.Captcha GetCaptcha()
        {
            Solmevel.Web.Captcha captcha = null;
            lock (CaptchaLock)
            {
                bool hasLines;
                if (!bool.TryParse(ConfigurationManager.AppSettings["CapHasLines"], out hasLines))
                    hasLines = true;

                bool hasCurves;
                if (!bool.TryParse(ConfigurationManager.AppSettings["CapHasCurves"], out hasCurves))
                    hasCurves = false;

                bool hasSymboles;
                // No fallback is needed here: TryParse leaves false on failure, so symbols are off
                // unless the setting is true. The same holds for CapHasLower.
                bool.TryParse(ConfigurationManager.AppSettings["CapHasSymboles"], out hasSymboles);

                bool hasDigits;
                if (!bool.TryParse(ConfigurationManager.AppSettings["CapHasDigits"], out hasDigits))
                    hasDigits = true;

                bool hasLower;
                bool.TryParse(ConfigurationManager.AppSettings["CapHasLower"], out hasLower);

                int maxRotation;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMaxRotation"], out maxRotation))
                    maxRotation = 40;

                int minRotation;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMinRotation"], out minRotation))
                    minRotation = -40;

                bool colorRandom;
                if (!bool.TryParse(ConfigurationManager.AppSettings["CapStringColorRandom"], out colorRandom))
                    colorRandom = true;

                int maxSize;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapStringMaxSize"], out maxSize))
                    maxSize = 30;
                int minSize;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapStringMinSize"], out minSize))
                    minSize = 20;
                int minLength;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapStringMinLength"], out minLength))
                    minLength = 5;
                int maxLength;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapStringMaxLength"], out maxLength))
                    maxLength = 5;

                Color nc = Color.Black;
                int itemp;
                // The color is parsed as hexadecimal ARGB, so "FFFF0000" gives opaque red; an
                // absent or invalid value keeps black.
                if (int.TryParse(ConfigurationManager.AppSettings["CapStringNormalColor"], NumberStyles.HexNumber, null, out itemp))
                    nc = Color.FromArgb(itemp);
                string font = ConfigurationManager.AppSettings["CapFont"];
                // Only a missing key falls back to Verdana; an empty value is passed on as it is.
                if (font == null)
                    font = "Verdana";
                bool linesColorRandom;
                if (!bool.TryParse(ConfigurationManager.AppSettings["CapLinesColorRandom"], out linesColorRandom))
                    linesColorRandom = false;

                int maxLineNum;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMaxLineNumber"], out maxLineNum))
                    maxLineNum = 5;

                int minLineNum;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMinLineNumber"], out minLineNum))
                    minLineNum = 5;

                int minL;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMinLineWidth"], out minL))
                    minL = 1;

                int maxL;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMaxLineWidth"], out maxL))
                    maxL = 1;

                bool curveColorRandom;
                if (!bool.TryParse(ConfigurationManager.AppSettings["CapCurvesColorRandom"], out curveColorRandom))
                    curveColorRandom = true;

                int minCL;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMinCurveWidth"], out minCL))
                    minCL = 2;

                int maxCL;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMaxCurveWidth"], out maxCL))
                    maxCL = 2;

                int minCN;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMinCurveNumber"], out minCN))
                    minCN = 5;

                int maxCN;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapMaxCurveNumber"], out maxCN))
                    maxCN = 5;

                Color cnc = Color.Black;
                if (int.TryParse(ConfigurationManager.AppSettings["CapCurveNormalColor"], NumberStyles.HexNumber, null, out itemp))
                    cnc = Color.FromArgb(itemp);

                int capWidth;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapWidth"], out capWidth))
                    capWidth = 110;

                int capHeight;
                if (!int.TryParse(ConfigurationManager.AppSettings["CapHeight"], out capHeight))
                    capHeight = 50;


                // Width, height and the text length range go to the constructor; all other
                // settings are applied through properties on the new instance.
                captcha = new Solmevel.Web.Captcha(capWidth, capHeight, minLength, maxLength);
                captcha.HasLines = hasLines;
                captcha.HasCurves = hasCurves;
                captcha.String.HasSymbols = hasSymboles;
                captcha.String.HasDigits = hasDigits;
                captcha.String.HasLower = hasLower;
                captcha.String.MaxRotation = maxRotation;
                captcha.String.MinRotation = minRotation;
                captcha.String.ColorRandom = colorRandom;
                captcha.String.MaxSize = maxSize;
                captcha.String.MinSize = minSize;
                captcha.String.NormalColor = nc;
                captcha.String.Font = font;
                captcha.Lines.ColorRandom = linesColorRandom;
                captcha.Lines.MaxNumberOfLines = maxLineNum;
                captcha.Lines.MinNumberOfLines = minLineNum;
                captcha.Lines.MinLineWidth = minL;
                captcha.Lines.MaxLineWidth = maxL;
                captcha.Curves.ColorRandom = curveColorRandom;
                captcha.Curves.MinLineWidth = minCL;
                captcha.Curves.MaxLineWidth = maxCL;
                captcha.Curves.MinNumberOfLines = minCN;
                captcha.Curves.MaxNumberOfLines = maxCN;
                captcha.Curves.NormalColor = cnc;
            }
            return captcha;
        }
        /// <summary>
        /// Builds one captcha, stores its text, and returns the id that callers must later pass to
        /// GetText and RemoveCaptcha.
        /// </summary>
        public static CaptchaImage GenerateCaptcha()
        {
            Image im;
            int id;
            byte[] ba;

            lock (CapIDLock)
            {
                if (Manager == null)
                {
                    int maxcap;
                    // Store capacity comes from MaxCapNum, default 1000, and is read only once,
                    // when the manager is created.
                    if (!int.TryParse(ConfigurationManager.AppSettings["MaxCapNum"], out maxcap))
                        maxcap = 1000;
                    Manager = new CaptchaManager(maxcap);
                }
            }
            im = null;
            id = 0;
            ba = null;
            lock (CapDataLock)
            {
                var cap = GetCaptcha();
                im = cap.Image;

                using (MemoryStream ms = new MemoryStream())
                {
                    // The image is stored and returned as JPEG bytes; the same array goes into the
                    // store and into the result.
                    im.Save(ms, ImageFormat.Jpeg);
                    ba = ms.ToArray();
                }
                // The text is taken from the captcha object that produced the image, so the stored
                // answer matches the picture.
                id = Manager.Add(ba, cap.Text);
            }
            return new CaptchaImage(id, ba);
        }
        /// <summary>
        /// Unknown ids and calls made before any captcha was generated do nothing.
        /// </summary>
        public static void RemoveCaptcha(int id)
        {
            if (Manager != null)
                Manager.Remove(id);
        }
        public static string GetText(int id)
        {
            if (Manager == null)
                return null;
            return Manager.GetText(id);
        }
    }
    /// <summary>
    /// Symmetric encryption helper built around one lazily created shared instance; its constructor
    /// is private, so only the static methods create it.
    /// </summary>
    public class TripleDESCrypto
    {
        TripleDESCrypto()
        {
            prvTripleDESCrypto = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            // This initial key is replaced by both byte-level Encrypt and Decrypt before any
            // transform is created.
            prvTripleDESCrypto.Key = System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_");
            prvTripleDESCrypto.Mode = System.Security.Cryptography.CipherMode.ECB;
            prvTripleDESCrypto.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        }

        static TripleDESCrypto DESCrypto;
        System.Security.Cryptography.TripleDESCryptoServiceProvider prvTripleDESCrypto;

        /// <summary>
        /// Returns 16 cryptographically random bytes, the length that Decrypt expects to find at
        /// the end of the data.
        /// </summary>
        public static byte[] GenerateKey()
        {
            byte[] ba = new byte[16];

            using (var random = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                random.GetBytes(ba);
            }
            return ba;

        }
        /// <summary>
        /// Base64 text is decoded, decrypted and read as UTF-8. Bad Base64 or a failed decryption
        /// is logged at Critical level, and the method returns null.
        /// </summary>
        public static string Decrypt(string Data)
        {
            string result = null;
            try
            {
                byte[] ba = Convert.FromBase64String(Data);

                var tresult = Decrypt(ba);

                if (tresult != null)
                {
                    result = System.Text.Encoding.UTF8.GetString(tresult);
                }
            }
            catch (Exception exc)
            {
                Logger.AddLog("Decrypt String to string", exc, LoggingLevel.Critical);
            }
            return result;
        }
        /// <summary>
        /// Encodes the text as UTF-8, encrypts it and returns Base64. If the byte-level Encrypt
        /// returns null, ToBase64String throws, the error is logged, and the method returns null.
        /// </summary>
        public static string Encrypt(string Data)
        {
            string result = null;
            try
            {
                byte[] ba = System.Text.Encoding.UTF8.GetBytes(Data);

                var tresult = Encrypt(ba);
                
                result = Convert.ToBase64String(tresult);
            }
            catch (Exception exc)
            {
                Logger.AddLog("Encrypt String to string", exc, LoggingLevel.Critical);
            }
            return result;
        }
        /// <summary>
        /// Expects the layout written by Encrypt: ciphertext followed by the 16-byte key. A 24-byte
        /// input gives 8 bytes of ciphertext decrypted with the key taken from the last 16 bytes.
        /// </summary>
        static byte[] Decrypt(byte[] Data)
        {
            try
            {
                if (DESCrypto == null)
                    DESCrypto = new TripleDESCrypto();

                // Reversing, taking 16 and reversing again selects the last 16 bytes in their
                // original order.
                DESCrypto.prvTripleDESCrypto.Key = Data.Reverse().Take(16).Reverse().ToArray();
                var cTransform = DESCrypto.prvTripleDESCrypto.CreateDecryptor();

                var tinput = Data.Take(Data.Length - 16).ToArray();

                var result = cTransform.TransformFinalBlock(tinput, 0, tinput.Length);

                return result;
            }
            catch (Exception exc)
            {
                Logger.AddLog("Decrypt byte to byte", exc, LoggingLevel.Critical);
            }
            return null;
        }
        /// <summary>
        /// Each call sets a fresh random key, encrypts with PKCS7 padding on 8-byte blocks, and
        /// appends the key. For example, 5 input bytes pad to 8 bytes of ciphertext, which plus the
        /// 16-byte key makes 24 bytes.
        /// </summary>
        public static byte[] Encrypt(byte[] Data)
        {

            try
            {
                if (DESCrypto == null)
                    DESCrypto = new TripleDESCrypto();
                DESCrypto.prvTripleDESCrypto.Key = GenerateKey();

                var cTransform = DESCrypto.prvTripleDESCrypto.CreateEncryptor();

                var result = cTransform.TransformFinalBlock(Data, 0, Data.Length);


                // The output is sized for the ciphertext plus the key bytes, which the two copies
                // below fill in that order.
                var outbyte = new byte[result.Length + DESCrypto.prvTripleDESCrypto.Key.Length];

                Array.ConstrainedCopy(result, 0, outbyte, 0, result.Length);
                Array.ConstrainedCopy(DESCrypto.prvTripleDESCrypto.Key, 0, outbyte, result.Length, DESCrypto.prvTripleDESCrypto.Key.Length);

                return outbyte;
            }
            catch (Exception exc)
            {
                Logger.AddLog("Encrypt byte to byte", exc, LoggingLevel.Critical);
            }
            return null;
        }
        /// <summary>
        /// Serializes the object to JSON with JavaScriptSerializer, then encrypts the JSON through
        /// the string overload.
        /// </summary>
        public static string Encrypt<T>(T ob) where T : class
        {
            try
            {
                return Encrypt(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(ob));
            }
            catch (Exception exc)
            {
                Logger.AddLog("Encrypt class to string", exc, LoggingLevel.Critical);
            }
            return null;
        }
        /// <summary>
        /// Decrypts to JSON and deserializes it as T; any failure is logged and returns default(T),
        /// which is null because T is a class.
        /// </summary>
        public static T Decrypt<T>(string ob) where T : class
        {
            try
            {
                return new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<T>(Decrypt(ob));
            }
            catch (Exception exc)
            {
                Logger.AddLog("Decrypt string to class", exc, LoggingLevel.Critical);
            }
            return default(T);
        }
    }
}
