/*
 * Markup extension that wraps a collection in a PagedCollectionView grouped by the property named
 * in Member. Source may be the collection itself or a PropertyInfo whose static value is read;
 * with no collection or an empty Member it yields null. When the target is a SolmevelDataGrid, it
 * also handles the grid's group header requests and builds each header through Converter.
 */
using System;
using System.Windows.Data;
using Solmevel.Silverlight.Markup;
using System.Collections;
using System.Reflection;

namespace Minolin.Time.Silverlight.Controls
{
    public class PagedDescription : MarkupExtension<PagedCollectionView>
    {

        public object Source { get; set; }
        public string Member { get; set; }

        public IValueConverter Converter { get; set; }

        protected override PagedCollectionView ProvideValueOverride()
        {

            IEnumerable collection;
            if (this.Source is PropertyInfo)
            {
                // GetValue with a null target and no index arguments reads a static, non-indexed
                // property; an instance property would throw.
                collection = (this.Source as PropertyInfo).GetValue(null, null) as IEnumerable;
            }
            else
            {
                collection = this.Source as IEnumerable;
            }

            if (collection == null || string.IsNullOrEmpty(this.Member))
            {
                return null;
            }
            PagedCollectionView view = new PagedCollectionView(collection);
            view.GroupDescriptions.Add(new PropertyGroupDescription(this.Member));
            // On a SolmevelDataGrid, group headers show the converted group name and the item count.
            if (this.TargetObject is Solmevel.Silverlight.Controls.SolmevelDataGrid)
            {
                var datagrid = this.TargetObject as Solmevel.Silverlight.Controls.SolmevelDataGrid;
                datagrid.GroupHeaderRequest += new Solmevel.Silverlight.Controls.GroupHeaderRequestEventHnadler(datagrid_GroupHeaderRequest);
            }
            return view;
        }

        void datagrid_GroupHeaderRequest(object sender, Solmevel.Silverlight.Controls.GroupHeaderRequestEventArgs e)
        {
            // Without a Converter, HeaderText is left untouched.
            if (this.Converter != null)
            {
                // The group name goes through Converter with null target type, parameter and
                // culture, and the item count is appended: a group named 2 that converts to
                // "Closed" and holds 7 items shows "Closed (7)".
                e.HeaderText = System.Convert.ToString(this.Converter.Convert(e.CollectionViewGroup.Name, null, null, null)) +
                " ("+ e.CollectionViewGroup.ItemCount + ")";
            }
        }
    }


}
