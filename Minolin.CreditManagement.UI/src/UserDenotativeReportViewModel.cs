/*
 * Holds the filter state for the user transaction report window: the loaded user list and the
 * chosen user, an optional date range, and the transaction-type choices with the selected one.
 * Each property keeps its value in the DataEntity base through GetValue and SetValue, under a
 * string key equal to the property name.
 */
using System;
using System.Collections.Generic;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    public class UserDenotativeReportViewModel : DataEntity
    {
        /// <summary>
        /// The window's change handler matches on the key "Users", so renaming this key would stop
        /// the preset user from being selected.
        /// </summary>
        public List<User> Users
        {
            get { return this.GetValue<List<User>>("Users"); }
            set { this.SetValue("Users", value); }
        } 
        public User SelectedUser
        {
            get { return this.GetValue<User>("SelectedUser"); }
            set { this.SetValue("SelectedUser", value); }
        } 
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
        public List<Solmevel.Presentation.Markup.NameIDPair> TransactionTypeList
        {
            get { return this.GetValue<List<Solmevel.Presentation.Markup.NameIDPair>>("TransactionTypeList"); }
            set { this.SetValue("TransactionTypeList", value); }
        }
        public Solmevel.Presentation.Markup.NameIDPair SelectedTransactionType
        {
            get { return this.GetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedTransactionType"); }
            set { this.SetValue("SelectedTransactionType", value); }
        }   

    }
}
