/*
 * Plain tree node for branch data: a name, an ID and three flags, with child branches kept in an
 * observable collection so bound views see items being added and removed.
 */
using System.Collections.ObjectModel;

namespace Minolin.Time.Silverlight.General
{
    public class Branch
    {
        #region Name

        public string Name { get; set; }
        #endregion

        #region ID

        public int ID { get; set; }
        #endregion

        #region Status

        public bool Status { get; set; }
        #endregion

        #region IsSelected

        public bool IsSelected { get; set; }
        #endregion

        #region IsDevice

        public bool IsDevice { get; set; }
        #endregion

        #region Children

        /// <summary>
        /// Not created here; it stays null until a caller assigns a collection.
        /// </summary>
        public ObservableCollection<Branch> Children { get; set; }
        #endregion
    }
}
