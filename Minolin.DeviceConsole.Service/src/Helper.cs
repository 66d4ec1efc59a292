/*
 * Converts a plug-in's setting description into the client socket contract's types: each setting
 * item is copied field by field with its enum values carried over by name, the category tree is
 * copied level by level, and the device type is copied as is. Two extension methods also turn any
 * object into a Base64 string of its binary-formatted bytes and back.
 */
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Linq;

using ClientSocketClasses = Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.Service
{
    public static class Helper
    {
        public static ClientSocketClasses.SettingInfo ToServiceSettingInfo(this Minolin.DeviceConsole.Service.PlugIn.SettingInfo settingInfo)
        {
            // The delegate variable is declared before it is assigned so that the lambda can call
            // itself for subcategories.
            Action<List<SettingCategory>, List<ClientSocketClasses.SettingCategory>> copyCategory = null;
            copyCategory = (t1, t2) =>
             {
                 // The target list must start empty: t2[i] is taken to be the category just added
                 // for t1[i].
                 for (int i = 0; i < t1.Count; i++)
                 {
                     t2.Add(new Minolin.DeviceConsole.ClientSocket.SettingCategory()
                     {
                         ID = t1[i].ID,
                         Description = t1[i].Description,
                         IsData = t1[i].IsData
                     });

                     // A null subcategory list stays null in the copy, so leaf categories keep no
                     // empty list.
                     if (t1[i].SubCategory != null)
                     {
                         t2[i].SubCategory = new List<Minolin.DeviceConsole.ClientSocket.SettingCategory>();
                         copyCategory(t1[i].SubCategory, t2[i].SubCategory);
                     }
                 }
             };

            // A SettingValues entry is copied as a new contract object with the same Value and
            // Description, and the list keeps its source order.
            ClientSocketClasses.SettingInfo ret = new ClientSocketClasses.SettingInfo()
            {
                SettingItems = (from n in settingInfo.SettingItems
                                select new Minolin.DeviceConsole.ClientSocket.SettingItem()
                                {
                                    UniqueName = n.UniqueName,
                                    Description = n.Description,
                                    MaxValue = n.MaxValue,
                                    MinValue = n.MinValue,
                                    CategoryID = n.CategoryID,
                                    IsSampleData = n.IsSimpleData,
                                    RegularExpression = n.RegularExpression,
                                    SettingType = ByName(n.SettingType, Minolin.DeviceConsole.ClientSocket.SettingType.None),
                                    SettingValues = (from s in n.SettingValues
                                                     select new Minolin.DeviceConsole.ClientSocket.SettingValue()
                                                     { Value = s.Value, Description = s.Description }).ToList(),
                                    DefaultValue = n.DefaultValue,
                                    ActionType = ByName(n.ActionType, Minolin.DeviceConsole.ClientSocket.ActionType.None)
                                }).ToList(),
            };

            ret.SettingCategorys = new List<Minolin.DeviceConsole.ClientSocket.SettingCategory>();
            // Recursion copies the whole tree. The source category list must not be null, because
            // the first step reads its Count.
            copyCategory(settingInfo.SettingCategorys, ret.SettingCategorys);
            ret.UniqueDeviceType = settingInfo.UniqueDeviceType;




            return ret;
        }


        /// <summary>
        /// The object graph must be serializable for BinaryFormatter. The bytes come back as one
        /// Base64 string, so the result is plain text.
        /// </summary>
        public static string ToSerializer<T>(this T objectSer)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                bin.Serialize(stream, objectSer);
                return System.Convert.ToBase64String(stream.ToArray());
            }
        }
        /// <summary>
        /// Reverses ToSerializer: a string that is not valid Base64 throws a FormatException, and a
        /// graph of another type fails the cast to T.
        /// </summary>
        public static T ToDeserialize<T>(this string objectSerialize)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Convert.FromBase64String(objectSerialize)))
                return (T)bin.Deserialize(stream);
        }

    
        /// <summary>The plug-in SDK's enums and the contract's differ in values: a member goes over by its name, one the contract lacks becomes none.</summary>
        private static T ByName<T>(Enum value, T none) where T : struct
        {
            T result;
            // ToString gives the member name, so an SDK member named Text becomes the contract's
            // Text whatever the numbers of either. A name the contract lacks fails the parse and
            // gives none. A value that has no name in the SDK prints as digits, and TryParse
            // accepts those as that number.
            return Enum.TryParse(value.ToString(), out result) ? result : none;
        }
    }
}
