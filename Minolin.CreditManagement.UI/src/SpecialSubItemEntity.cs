/*
 * Abstract base for sub-item rows such as RelayDetailsViewModel. It adds two selection flags and a
 * progress value, stored like every other property in the keyed store of PresentationEntity.
 */
using System;
using Solmevel;
using Solmevel.Presentation;
using System.Windows;
using Minolin.Presentation.Controls;
using System.Windows.Controls;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    public abstract class SpecialSubItemEntity : PresentationEntity
    {
        #region Properties

        public bool InternallyIsSelected
        {
            get { return GetValue<bool>("InternallyIsSelected"); }
            set { SetValue<bool>("InternallyIsSelected", value); }
        }
        public bool IsSelected
        {
            get { return GetValue<bool>("IsSelected"); }
            set { SetValue<bool>("IsSelected", value); }
        }
        public Progress IsInProgress
        {
            get { return GetValue<Progress>("IsInProgress"); }
            set { SetValue<Progress>("IsInProgress", value); }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Protected, so instances exist only as derived rows.
        /// </summary>
        protected SpecialSubItemEntity()
        {
        }
        #endregion
    }
}
