/*
 * Turns an integer id into the matching NameIDPair of a resource list and back into the id, for
 * ComboBox-style SelectedValue bindings. Convert finds the list once and caches it in NameIdPairs:
 * first from the target ItemsControl's ItemsSource, then from a list that ResourceUtility holds
 * under ResourceName or the binding parameter, and last from one built out of this extension's
 * resource string. ProvideValueOverride has ResourceUtility build the list ahead of time when it
 * holds no data for ResourceName.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Used in "SelectedValue" property of a ComboBox or similar control to convert
    /// an id value to a suitable data object of the source, so that the selection work properly.
    /// </summary>
    public class ListResourceConverter : ResourceMarkup, IValueConverter, IResourceListMetaData
    {
        #region CTor

        public ListResourceConverter()
        {
            // Defaults for the metadata this instance passes to ResourceUtility.CreateNameIDPair.
            BaseID = 1;
            Seperator = '/';
        }

        #endregion

        public virtual ExtractType ExtractType { get; set; }

        public virtual char Seperator { get; set; }

        public virtual Int32 BaseID { get; set; }

        public Solmevel.Silverlight.Markup.SortOrder SortOrder { get; set; }

        protected List<NameIDPair> NameIdPairs
        {
            get; private set;
        }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Convert.ToInt32 accepts any IConvertible id, such as a long 5 or the string "5";
            // other types throw.
            int id = System.Convert.ToInt32(value);
            // The list is looked up once; later calls reuse it, even if the target's ItemsSource
            // changes.
            if (NameIdPairs == null)
            {
                var control = TargetObject as ItemsControl;
                if (control != null)
                {
                    NameIdPairs = control.ItemsSource as List<NameIDPair>;
                }
            }
            if (NameIdPairs == null)
            {
                String name = ResourceName;
                if (name == null)
                {
                    name = parameter as string;
                }
                if (name != null)
                {
                    NameIdPairs = ResourceUtility.RetrieveNameIDPair(name);
                }
            }

            if (NameIdPairs == null)
            {
                // Last resort: build the pairs from the resource string found by ResourceName or
                // by the target's name, using this instance's SortOrder.
                NameIdPairs = ResourceUtility.CreateNameIDPair(this, GetResourceValue() as String, this.SortOrder);
            }

            // Returns null when no pair has this id.
            return NameIdPairs.FirstOrDefault(n => n.ID == id);
        }
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var idPair = value as NameIDPair;
            if (idPair == null)
            {
                return null;
            }

            // Only a NameIDPair maps back; anything else, null included, becomes null.
            return idPair.ID;
        }
        protected override object ProvideValueOverride()
        {
            if (!ResourceUtility.ContainsData(ResourceName))
            {
                // The built list is not returned here; the call is made so ResourceUtility holds
                // the data, and the extension itself is the provided value.
                string value = base.ProvideValueOverride() as string;
                if (value != null)
                {
                    ResourceUtility.CreateNameIDPair(this, value, this.SortOrder);
                }
            }

            return this;
        }
    }
}
