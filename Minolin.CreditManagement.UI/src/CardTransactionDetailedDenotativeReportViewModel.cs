/*
 * Holds the filter inputs for a card transaction report: lists of items and transaction types with
 * the current selection of each, a date range and a card ID. These values go through the base
 * class's GetValue and SetValue under string keys equal to the property names, while CardCustomer
 * and Card are plain auto-properties kept outside that store.
 */
using System;
using System.Collections.Generic;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Solmevel.Presentation.Markup;
using System.Windows;

namespace Minolin.CreditManagement.UI
{
  public class CardTransactionDetailedDenotativeReportViewModel : DataEntity
  {

    #region Properties
    //کالاها
    public List<Item> Items
    {
      get { return GetValue<List<Item>>("Items"); }
      set { SetValue("Items", value); }
    }
    //کالای انتخاب شده همین الان
    public Item SelectedItem
    {
      get { return GetValue<Item>("SelectedItem"); }
      set { SetValue("SelectedItem", value); }
    }
    //تاریخ شروع
    public DateTime? FromDate
    {
      // Nullable, so having no start date is a valid state.
      get { return GetValue<DateTime?>("FromDate"); }
      set { SetValue("FromDate", value); }
    }
    //تاریخ پایان
    public DateTime? ToDate
    {
      get { return GetValue<DateTime?>("ToDate"); }
      set { SetValue("ToDate", value); }
    }
    //شناسه کارت
    public int? CardID
    {
      get { return GetValue<int?>("CardID"); }
      set { SetValue("CardID", value); }
    }

    //نوع تراکنش
    public List<NameIDPair> TransactionType
    {
      get { return GetValue<List<NameIDPair>>("TransactionType"); }
      set { SetValue("TransactionType", value); }
    }

    public NameIDPair SelectedTransacrionType
    {
      // The key keeps the property's own spelling, so renaming one without the other would read a
      // different slot.
      get { return GetValue<NameIDPair>("SelectedTransacrionType"); }
      set { SetValue("SelectedTransacrionType", value); }
    }

    //اطلاعات مشتری
    public Customer CardCustomer { get; set; }
    //اطلاعات کارت
    public Card Card { get; set; }
    #endregion

  }
}
