/*
 * Holds the inputs of a card report: a card ID, the list of transaction-type choices and the
 * chosen one, a date range, and the related customer and card objects. Most properties read and
 * write through the base entity's GetValue/SetValue, each keyed by a string equal to its property
 * name, while CardCustomer and Card are ordinary auto-properties kept outside that store.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
   public class CardDenotativeReportViewModel:Solmevel.DataEntity
    {
       public int? CardID
       {
           get { return GetValue<int?>("CardID"); }
           set { SetValue<int?>("CardID", value); }
       }

       public List<Solmevel.Presentation.Markup.NameIDPair> TransactionType
       {
           get { return GetValue<List<Solmevel.Presentation.Markup.NameIDPair>>("TransactionType"); }
           set { SetValue<List<Solmevel.Presentation.Markup.NameIDPair>>("TransactionType", value); }
       }

       /// <summary>
       /// The key string and the property name share the same spelling, so bindings and callers
       /// must use this name exactly as written.
       /// </summary>
       public Solmevel.Presentation.Markup.NameIDPair SelectedTransacrionType
       {
           get { return GetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedTransacrionType"); }
           set { SetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedTransacrionType", value); }
       }

        /// <summary>
        /// CardCustomer and Card bypass SetValue, so whatever the base entity does when a stored
        /// value changes does not happen for them.
        /// </summary>
        public Customer CardCustomer
        {
            get;
            set;
        }

       public Card Card
       {
           get;
           set;
       }

       public DateTime? FromDate
       {
           get { return GetValue<DateTime?>("FromDate"); }
           set { SetValue<DateTime?>("FromDate", value); }
       }

       public DateTime? ToDate
       {
           get { return GetValue<DateTime?>("ToDate"); }
           set { SetValue<DateTime?>("ToDate", value); }
       }

    }
}
