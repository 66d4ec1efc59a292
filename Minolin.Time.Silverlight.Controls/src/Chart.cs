/*
 * Builds a tree of chart nodes from a flat list of position records and computes each node's size
 * and position. PositionUserTreeToChart picks the root record, whose ParentID is null and whose
 * PositionID matches the start id. GetHierarchy then attaches children recursively by ParentID.
 * CalculatePosition must then be called on the root: it lays out each subtree bottom-up, keeps
 * siblings at least 160 apart and centres each parent over its leaves. X and Y are stored as
 * offsets from Parent, so moving a node moves its whole subtree with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;

namespace Minolin.Time.Silverlight.Controls
{
    public class Chart
    {
        /// <summary>
        /// Every node gets this width. The height is this value when a node has more than one name,
        /// and 46 otherwise.
        /// </summary>
        private const double ConstWidth = 150;
        private const double ConstHeigth = 23;

        private double prvX;
        private double prvY;
        private double prvWidth;
        private double prvHeight;

        /// <summary>
        /// فاصله از پستِ بالادست
        /// </summary>
        public double X
        {
             // Absolute X is the stored offset plus the parent's absolute X, summed up the chain.
             // A parent at 320 and an offset of 160 give 480.
             get
             {
                 if (Parent != null)
                     return prvX + Parent.X;
                 else
                     return prvX;
             }
             // Converts the absolute value back to an offset, so it only holds while Parent stays
             // put.
             set
             {
                 if (Parent != null)
                     prvX = value - Parent.X;
                 else
                     prvX = value;
             }
        }
        /// <summary>
        /// فاصله از پستِ بالادست
        /// </summary>
        public double Y 
        {
            get
            {
                if (Parent != null)
                    return prvY + Parent.Y;
                else
                    return prvY;
            }
            set
            {
                if (Parent != null)
                    prvY = value - Parent.Y;
                else
                    prvY = value;
            }
        }
        /// <summary>
        /// طول
        /// </summary>
        public double width { get { return prvWidth; } set { prvWidth = value; } }
        /// <summary>
        ///  ارتفاع
        /// </summary>
        public double Height { get { return prvHeight; } set { prvHeight = value; } }

        public string Post { set; get; }

        public Chart Parent { set; get; }

        /// <summary>
        /// Either null or non-empty, because GetHierarchy creates the list only when adding a
        /// child. Layout treats null as a leaf and indexes [0] without checking.
        /// </summary>
        public List<Chart> SubPosts { set; get; }

        /// <summary>
        /// Must be non-null before layout, since CalculatePosition reads Names.Count.
        /// </summary>
        public List<string> Names { set; get; }

        /// <summary>
        /// محاسبه مکان چارت برای این نود
        /// </summary>
        public void CalculatePosition()
        {
            // Lays out the whole subtree first, so the leaf extents used below are final.
            CalculatePosition(this);

            //برای کسانی که هیچ زیر شاخه ندارند مکان زیر شاخه های  را میزنیم
            double dif = (GetMaxPosX() - GetMinPosX()) / 2;

            // The root moves right by half its leaf span, and its children move back by the same
            // amount so they stay in place. Leaves at 0 and 320 give a dif of 160.
            prvX += dif;
            if (SubPosts != null)
            {
                foreach (var item in SubPosts)
                {
                    item.prvX -= dif;
                }
            }
        }


        private void CalculatePosition(Chart ch)
        {
            ch.width = ConstWidth;

            if (ch.Names.Count > 1)
                ch.Height = ConstHeigth;
            else
                ch.Height = 46;

            if (ch.SubPosts != null)
            {
                for (int i = 0; i < ch.SubPosts.Count; i++)
                {
                    ch.SubPosts[i].Parent = ch;

                    // The child's own call ends by setting its default offset, index*160 across
                    // and 73 down. The adjustments below start from that.
                    CalculatePosition(ch.SubPosts[i]);

                    //محاسبه مکان زیر شاخه ها
                    if (ch.SubPosts[i].SubPosts != null && i > 0)
                    {
                        //فاصله به نسبت نفر قبلی
                        if (ch.SubPosts[i - 1].SubPosts != null)
                            ch.SubPosts[i].X = ch.SubPosts[i - 1].GetMaxPosX() + 160;
                        else
                            ch.SubPosts[i].X = ch.SubPosts[i - 1].X + 160;

                        //برای کسانی که هیچ زیر شاخه ندارند مکان زیر شاخه های  را میزنیم
                        double dif = (ch.SubPosts[i].GetMaxPosX() - ch.SubPosts[i].GetMinPosX()) / 2;

                        // A later child that has children is first placed 160 past the previous
                        // sibling's rightmost leaf, or past the sibling itself when it is a leaf.
                        // It is then centred over its own leaves. A previous rightmost leaf at 300
                        // gives 460 before centring.
                        ch.SubPosts[i].prvX += dif;

                        foreach (var item in ch.SubPosts[i].SubPosts)
                        {
                            item.prvX -= dif;
                        }
                    }
                    else if (ch.SubPosts[i].SubPosts != null)
                    {
                        //برای کسانی که هیچ زیر شاخه ندارند مکان زیر شاخه های  را میزنیم
                        double dif = (ch.SubPosts[i].GetMaxPosX() - ch.SubPosts[i].GetMinPosX()) / 2;

                        // A first child with children keeps its default offset and is only
                        // centred.
                        ch.SubPosts[i].prvX += dif;

                        foreach (var item in ch.SubPosts[i].SubPosts)
                        {
                            item.prvX -= dif;
                        }
                    }
                    else if (i > 0)
                    {
                        //فاصله به نسبت نفر قبلی
                        if (ch.SubPosts[i - 1].SubPosts != null)
                            ch.SubPosts[i].X = ch.SubPosts[i - 1].GetMaxPosX() + 160;
                        else
                            ch.SubPosts[i].X = ch.SubPosts[i - 1].X + 160;
                    }
                }
            }

            // The root has no parent, so its offsets stay as they were.
            if (ch.Parent != null)
            {
                //فاصله بدون زیر شاخه
                int index = ch.Parent.SubPosts.IndexOf(ch);

                // Index 2 gives an offset of 320 right of the parent, with every child 73 below
                // it.
                ch.prvX = index * 160;
                ch.prvY = 73;
            }
           
        }

        /// <summary>
        /// محاسبه شاخه سمت چپ
        /// </summary>
        /// <returns></returns>
        public double GetMinPosX()
        {
            // Follows first children down to a leaf and returns that leaf's absolute X. A node
            // with no children returns 0, not its own X.
            if (SubPosts != null)
            {
                var p = SubPosts[0];

                while (p.SubPosts != null)
                    p = p.SubPosts[0];

                return p.X;
            }
            else
                return 0;
        }

        /// <summary>
        /// محاسبه شاخه سمت راست
        /// </summary>
        /// <returns></returns>
        public double GetMaxPosX()
        {
            // Mirrors GetMinPosX along last children, giving the rightmost leaf's absolute X.
            if (SubPosts != null)
            {
                var p = SubPosts[SubPosts.Count - 1];

                while (p.SubPosts != null)
                    p = p.SubPosts[p.SubPosts.Count - 1];

                return p.X;
            }
            else
                return 0;
        }

        public static Chart PositionUserTreeToChart(int startPosision, List<Silverlight.General.OrganizationServiceReference.PositionUsersTree> trees)
        {
            // Returns null when no record matches both conditions.
            var FirstNode = trees.FirstOrDefault(n => n.ParentID == null && n.PositionID == startPosision);
            if (FirstNode != null)
            {
                Chart res = new Chart();
                res.Parent = null;

                res.Post = FirstNode.PositionName;
                // Each name is first name, a space, then last name.
                res.Names = FirstNode.Users.Select(n => n.FirstName + " " + n.LastName).ToList();

                GetHierarchy(trees, FirstNode.PositionID, res);

                return res;
            }
            else
                return null;
        }

        private static void GetHierarchy(List<Silverlight.General.OrganizationServiceReference.PositionUsersTree> trees, int ParentID, Chart chart)
        {
            // Scans the whole list for every node, so the work grows with the square of the record
            // count.
            var childs = trees.Where(n => n.ParentID == ParentID).ToList();
            foreach (var item in childs)
            {
                Chart newChart = new Chart();
                newChart.Parent = chart;
                newChart.Post = item.PositionName;
                newChart.Names = item.Users.Select(n => n.FirstName + " " + n.LastName).ToList();

                GetHierarchy(trees, item.PositionID, newChart);

                // Leaves keep a null list, which the layout code relies on to detect them.
                if (chart.SubPosts == null)
                    chart.SubPosts = new List<Chart>();

                chart.SubPosts.Add(newChart);
            }
        }
    }
}
