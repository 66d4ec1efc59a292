/*
 * Provides a resource string as a list of NameIDPair items for an ItemsControl, setting
 * DisplayMemberPath to Name so each pair shows its text. In the design tool it returns the base
 * result instead of a list.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Return a ResourceData as Data Source for a ComboBox
    /// </summary>
    public class ResourceDataSource : ResourceMarkup, IResourceListMetaData
    {
        public ResourceDataSource()
        {
            Seperator = '/';
            BaseID = 1;
        }


        public virtual ExtractType ExtractType { get; set; }


        public virtual Char Seperator { get; set; }


        public virtual Int32 BaseID { get; set; }


        #region Overrides

        protected override object ProvideValueOverride()
        {
            // In the design tool the base returns ResourceName, so the control shows that name
            // rather than a list.
            if (DesignerProperties.IsInDesignTool)
            {
                return base.ProvideValueOverride();
            }
            else
            {
                object result = base.ProvideValueOverride();
               
                var control = TargetObject as ItemsControl;
                if (control != null)
                {
                    control.DisplayMemberPath = "Name";
                }
                // SortOrder.None is passed, so pairs keep their order from the string, unlike
                // ListResourceConverter, which passes its SortOrder property.
                return ResourceUtility.CreateNameIDPair(this, result as String, SortOrder.None);
            }
        }
        #endregion Overrides
    }
}
