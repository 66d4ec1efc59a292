/*
 * Base for extensions that read values from a resource dictionary keyed by member name.
 * GetResourceValue takes the key from ResourceName or, failing that, the target element's Name,
 * and looks it up in the dictionary ResourceUtility returns for ResourceClass or, if none, for the
 * root object. In the design tool the provided value is ResourceName itself. The file also holds
 * the assembly-level ResourceAttribute and NameIDPair, the id-and-name item the list extensions
 * produce.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections.Generic;

namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Abstract ResourceMarkup use as a base class for all classes that extract data from a resource class
    /// </summary>
    public abstract class ResourceMarkup : MarkupExtension<Object>, IResourceMetaData
    {
        /// <summary>
        /// Specify name of the class in Resource dictionary (Resource file)
        /// </summary>
        public String ResourceClass { get; set; }


        /// <summary>
        /// Specify name of the member in the ResourceClass to extract from
        /// </summary>
        public string ResourceName { get; set; }

        private Dictionary<String, Object> GetResourceClrType(DependencyObject root)
        {
            // A dictionary found for ResourceClass wins; otherwise one is derived from the XAML
            // root, which is null when RootObject is not a DependencyObject.
            var result = ResourceUtility.GetType(ResourceClass);
            return (result == null) ? ResourceUtility.ResourceClrType(root) : result;
        }

        #region Methods

        /// <summary>
        /// Method to extract all levels of a resource data
        /// </summary>
        protected Object GetResourceValue()
        {
            Object result = null;
            DependencyObject root = RootObject as DependencyObject;
            String name = null;
            if (ResourceName != null)
            {
                name = ResourceName;
            }
            else if (TargetObject != null && TargetObject is FrameworkElement)
            {
                // Example: with no ResourceName, a TextBlock named Title uses the key "Title".
                name = (TargetObject as FrameworkElement).Name;
            }

            if (name != null)
            {
                var resource = GetResourceClrType(root);
                if (resource != null)
                {
                    // A missing key gives null rather than an exception.
                    if (resource.ContainsKey(name))
                    {
                        result = resource[name];
                    }
                }
            }

            return result;
        }

        #endregion Methods

        #region Overrides

        protected override object ProvideValueOverride()
        {
            if (DesignerProperties.IsInDesignTool)
            {
                return ResourceName;
            }
            else
                return GetResourceValue();
        }


        public override string ToString()
        {
            // Without a ResourceName, object.ToString supplies the type name.
            return (ResourceName == null) ? base.ToString() : ResourceName;
        }
        #endregion
    }

    #region ResourceAttribute

    /// <summary>
    /// One per assembly; TypeName is stored as given without any check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = true)]
    public sealed class ResourceAttribute : Attribute
    {
        #region Constructor

        public ResourceAttribute(String typeName)
        {
            TypeName = typeName;
        }


        #endregion

        #region Properties

        public String TypeName { get; private set; }
        #endregion
    }

    #endregion

    #region NameIDPair

    public class NameIDPair
    {
        #region Constructor

        public NameIDPair(int id, string name)
        {
            ID = id;
            Name = name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setter is used for internal Resource management
        /// </summary>
        public int ID { get; internal set; }


        public String Name { get; private set; }

        #endregion

        public override string ToString()
        {
            // A pair without a name shows "<Null>", for example when a list displays pairs without
            // a DisplayMemberPath.
            if (Name == null)
            {
                return "<Null>";
            }
            return Name;
        }
    }

    #endregion
}
