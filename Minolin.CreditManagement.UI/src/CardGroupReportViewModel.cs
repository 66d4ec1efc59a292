/*
 * Holds the filter state for a card group report: the groups and transaction types to pick from,
 * the one picked of each, and an optional date range.
 */
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Each property reads and writes its value through the base class's GetValue and SetValue,
    /// keyed by a string that matches the property's own name.
    /// </summary>
    public class CardGroupReportViewModel : Solmevel.DataEntity
    {
        public List<Group> Groups
        {
            get { return GetValue<List<Group>>("Groups"); }
            set { SetValue("Groups", value); }
        }
        /// <summary>
        /// Both bounds are nullable, and nothing here checks that FromDate comes before ToDate.
        /// </summary>
        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue("FromDate", value); }
        }
        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue("ToDate", value); }
        }
        public List<Solmevel.Presentation.Markup.NameIDPair> TransactionTypes
        {
            get { return GetValue<List<Solmevel.Presentation.Markup.NameIDPair>>("TransactionTypes"); }
            set { SetValue("TransactionTypes", value); }
        }
        /// <summary>
        /// Nothing here requires SelectedGroup to be an entry in Groups.
        /// </summary>
        public Group SelectedGroup
        {
            get { return GetValue<Group>("SelectedGroup"); }
            set { SetValue("SelectedGroup", value); }
        }
        public Solmevel.Presentation.Markup.NameIDPair SelectedTransactionType
        {
            get { return GetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedTransactionType"); }
            set { SetValue("SelectedTransactionType", value); }
        }
    }
}
