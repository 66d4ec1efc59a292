/*
 * Builds a setting schema object from XML text. The categories come from the first Categorys
 * element and form a tree. The setting items come from the Setting children of the first Settings
 * element and form a flat list. GetSettingInfo loads the document, reads the top-level categories
 * and hands each to GetCategory, which recurses through nested category elements. It then parses
 * each setting's required child elements, and an optional Constraint adds bounds, a pattern and
 * allowed values. Parsing is strict: a missing required node or attribute, or text that int.Parse,
 * bool.Parse or Enum.Parse rejects, raises an exception instead of giving a partial result.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Describes the schema of settings of a device.
    /// </summary>
    public class SettingInfo
    {
        /// <summary>
        /// Creates a setting schema from its XML text.
        /// </summary>
        /// <param name="xmlstring">The XML text of setting schema.</param>
        /// <param name="uniqueDeviceType">The unique type of device that schema is for.</param>
        /// <returns>The setting schema.</returns>
        public static SettingInfo GetSettingInfo(string xmlstring, string uniqueDeviceType = null)
        {
            SettingInfo result = new SettingInfo();
            XmlDocument document = new XmlDocument();
            document.LoadXml(xmlstring);
            // GetElementsByTagName searches the whole document, so these are the first elements
            // with these names at any depth. If either is absent, Item(0) gives null and the loop
            // below or SelectNodes fails with NullReferenceException.
            XmlNode settingsNode = document.GetElementsByTagName("Settings").Item(0);
            XmlNode categorysNode = document.GetElementsByTagName("Categorys").Item(0);

            result.SettingCategorys = new List<SettingCategory>();
            // Each child node must be an element carrying ID, Description and IsData attributes; a
            // comment node has no attributes collection and would throw.
            for (int i = 0; i < categorysNode.ChildNodes.Count; i++)
            {
                XmlNode categoryNode = categorysNode.ChildNodes.Item(i);
                SettingCategory category = new SettingCategory();
                category.ID = int.Parse(categoryNode.Attributes["ID"].Value);
                category.Description = categoryNode.Attributes["Description"].Value;
                // bool.Parse takes "true" or "false" in any letter case, but not "1" or "yes".
                category.IsData = bool.Parse(categoryNode.Attributes["IsData"].Value);
                result.SettingCategorys.Add(category);
                GetCategory(categoryNode, category);
            }

            XmlNodeList settingNodes = settingsNode.SelectNodes("Setting");
            result.SettingItems = new List<SettingItem>();
            for (int i = 0; i < settingNodes.Count; i++)
            {
                XmlNode settingNode = settingNodes.Item(i);
                SettingItem item = new SettingItem();
                item.UniqueName = settingNode["UniqueName"].InnerText;
                item.Description = settingNode["Description"].InnerText;
                // Matching ignores case, so "numeric" gives SettingType.Numeric. Enum.Parse also
                // accepts number text, so "1" gives Numeric too, and a number that names no member
                // still parses.
                item.SettingType = (SettingType)Enum.Parse(typeof(SettingType), settingNode["SettingType"].InnerText, true);
                item.ActionType = (ActionType)Enum.Parse(typeof(ActionType), settingNode["ActionType"].InnerText, true);
                item.IsSimpleData = bool.Parse(settingNode["IsSimpleData"].InnerText);
                // CategoryID is not checked against the categories parsed above.
                item.CategoryID = int.Parse(settingNode["CategoryID"].InnerText);

                // Constraint is optional, and so is each of its attributes; a missing Max or Min
                // leaves MaxValue or MinValue null.
                XmlNode constraint = settingNode.SelectSingleNode("Constraint");
                if (constraint != null)
                {
                    XmlAttribute max = constraint.Attributes["Max"];
                    XmlAttribute min = constraint.Attributes["Min"];
                    XmlAttribute regularExpression = constraint.Attributes["RegularExpression"];
                    if (max != null)
                        item.MaxValue = int.Parse(max.Value);
                    if (min != null)
                        item.MinValue = int.Parse(min.Value);
                    if (regularExpression != null)
                        item.RegularExpression = regularExpression.Value;
                    if (constraint.ChildNodes != null)
                    {
                        XmlNode values = constraint.SelectSingleNode("Values");
                        if (values != null)
                        {
                            // Each Value child adds one allowed value, so <Values><Value Data="1"
                            // Description="On"/></Values> yields one SettingValue whose Value is
                            // the string "1". SettingValues stays null, not empty, when no Values
                            // element exists.
                            for (int j = 0; j < values.ChildNodes.Count; j++)
                            {
                                XmlNode valueNode = values.ChildNodes[j];
                                XmlAttribute data = valueNode.Attributes["Data"];
                                XmlAttribute description = valueNode.Attributes["Description"];
                                SettingValue settingValue = new SettingValue()
                                {
                                    Value = data.Value,
                                    Description = description.Value
                                };
                                if (item.SettingValues == null)
                                    item.SettingValues = new List<SettingValue>();
                                item.SettingValues.Add(settingValue);
                            }
                        }
                    }
                }

                // DefaultValue is kept as raw text and is not checked against MinValue, MaxValue,
                // RegularExpression or the allowed values.
                item.DefaultValue = settingNode["DefaultValue"].InnerText;
                result.SettingItems.Add(item);
            }

            // Copied as given; it is null when the caller omits it.
            result.UniqueDeviceType = uniqueDeviceType;
            return result;
        }

        /// <summary>
        /// Reads the sub categories of a category node.
        /// </summary>
        /// <param name="node">The category node.</param>
        /// <param name="category">The category that sub categories are added to.</param>
        public static void GetCategory(XmlNode node, SettingCategory category)
        {
            if (node.ChildNodes != null)
            {
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode childNode = node.ChildNodes.Item(i);
                    SettingCategory subCategory = new SettingCategory();
                    subCategory.ID = int.Parse(childNode.Attributes["ID"].Value);
                    subCategory.Description = childNode.Attributes["Description"].Value;
                    subCategory.IsData = bool.Parse(childNode.Attributes["IsData"].Value);
                    // The list is created only when a child exists, so a leaf category keeps
                    // SubCategory null; recursion depth follows the nesting depth.
                    if (category.SubCategory == null)
                        category.SubCategory = new List<SettingCategory>();
                    category.SubCategory.Add(subCategory);
                    GetCategory(childNode, subCategory);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique type of device.
        /// </summary>
        public string UniqueDeviceType { get; set; }

        /// <summary>
        /// Gets or sets the categories of settings.
        /// </summary>
        public List<SettingCategory> SettingCategorys { get; set; }

        /// <summary>
        /// Gets or sets the setting items.
        /// </summary>
        public List<SettingItem> SettingItems { get; set; }
    }

    /// <summary>
    /// Describes an item of setting schema.
    /// </summary>
    public class SettingItem
    {
        public string UniqueName { get; set; }

        public string Description { get; set; }

        public SettingType SettingType { get; set; }

        public ActionType ActionType { get; set; }

        public int CategoryID { get; set; }

        public bool IsSimpleData { get; set; }

        public int? MaxValue { get; set; }

        public int? MinValue { get; set; }

        public string RegularExpression { get; set; }

        public string DefaultValue { get; set; }

        public List<SettingValue> SettingValues { get; set; }
    }

    /// <summary>
    /// Describes a category of settings.
    /// </summary>
    public class SettingCategory
    {
        public int ID { get; set; }

        public string Description { get; set; }

        public bool IsData { get; set; }

        public List<SettingCategory> SubCategory { get; set; }
    }

    /// <summary>
    /// Describes an allowed value of a setting.
    /// </summary>
    public class SettingValue
    {
        /// <summary>
        /// GetSettingInfo fills this from attribute text, so it holds a string.
        /// </summary>
        public object Value { get; set; }

        public string Description { get; set; }
    }
}
