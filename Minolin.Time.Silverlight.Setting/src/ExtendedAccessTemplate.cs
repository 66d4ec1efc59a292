/*
 * Adds the permission tree to an access template and copies the tree's states back into its
 * Details.
 */
using System.Collections.Generic;
using Minolin.Time.Silverlight.General.UserServiceReference;

namespace Minolin.Time.Silverlight.Setting
{
    public class ExtendedAccessTemplate : AccessTemplate
    {
        public List<AccessTemplateDetailTree> DetailTrees
        { get; set; }
        //------------------------------------
        public void UpdateAccess()
        {
            //----------------------
            foreach (var d in DetailTrees)
            {
                // Each root walks its whole subtree.
                d.UpdateAccess(Details);
            }
            //----------------------
        }
    }
}
