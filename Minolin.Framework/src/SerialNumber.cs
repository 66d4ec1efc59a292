/*
 * Builds and reads product keys. SerialManager fills a SerialInfo record, passes it to
 * Utility.Encode to get a text key, and reads keys back through Utility.Decode to recover the
 * record or a list of ability flags. SerialInfo's packed layout fixes the byte image the encoder
 * works on, so field order and sizes decide the key length.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Minolin.Framework
{
    /// <summary>
    /// Pack = 1 with these fields gives a 20-byte image (2+1+2+13+2). Signature is last, so
    /// SetSignature can overwrite its two bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]    
    public class SerialInfo
    {
        public UInt16 CustomerID;

        public byte ProductID;

        public UInt16 UserCount;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13, ArraySubType = UnmanagedType.U1)]
        public byte[] Abilities;

        public UInt16 Signature;        
    }

    public enum CodeType
    {
        Base16,
        Base32,
        Base64
    }

   

    public class SerialManager
    {
        byte[] mealAbilitiesArray = new byte[] { 3, 7, 13, 110, 10, 213, 217, 0, 5, 85, 69, 90, 114 };
        
        CodeType mealCodeType = CodeType.Base32;

        public String CreateProductKey(byte productID,UInt16 customerID, List<bool> abilities, CodeType type,byte userCount)
        {
            SerialInfo si = new SerialInfo()
            {
                Abilities = mealAbilitiesArray,
                CustomerID = customerID,
                ProductID = productID,
                UserCount = userCount
            };

            string productKey = string.Empty;

            Utility.Encode(si, out productKey, type);

            return productKey;
        }

        /// <summary>
        /// Decodes as Base32. For ProductID 110 it yields one flag per entry of mealAbilitiesArray,
        /// true where that entry equals the first decoded Abilities byte: a first byte of 3 gives
        /// true followed by twelve falses. Any other product, including a failed decode that leaves
        /// ProductID 0, gives an empty list.
        /// </summary>
        public List<bool> GetAbilities(string productKey)
        {
            List<bool> list = new List<bool>();
            SerialInfo serial = new SerialInfo();

            Utility.Decode(productKey, out serial, mealCodeType);

            switch (serial.ProductID)
            {
                case 110:
                    for (int i = 0; i < mealAbilitiesArray.Length; i++)
                    {
                        list.Add(mealAbilitiesArray[i] == serial.Abilities[0]);
                    }
                    break;
                default:
                    break;
            }
            

            return list;
        }




        /// <summary>
        /// Returns null only when decoding throws. A key that fails the status checks yields an
        /// empty SerialInfo instead.
        /// </summary>
        public static SerialInfo GetProductDetails(String productKey)
        {
            try
            {
                SerialInfo serial = new SerialInfo();
                Utility.Decode(productKey, out serial, CodeType.Base32);
                return serial;
            }
            catch
            {
                return null;
            }
        }
        
    }


}
