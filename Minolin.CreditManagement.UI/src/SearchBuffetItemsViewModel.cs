/*
 * Backs a WPF search window for buffet items: it builds a name filter, asks the client socket for
 * matching items, and keeps the bound BuffetItems collection in step with the replies. Requests go
 * out through the socket's async methods, and answers come back through the two Completed handlers
 * subscribed in the constructor, so list changes happen in those handlers rather than in the
 * commands. Deletion spans both sides: Delete records the chosen item in prvBuffetItemToDelete
 * before sending, and the delete handler removes that same item once the server reports success.
 * Failures are logged and shown to the user over the window passed in.
 */
using System;
using System.Collections.Generic;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.CreditManagement.UI
{
    public class SearchBuffetItemsViewModel : Solmevel.Presentation.PresentationEntity
    {
        private ClientSocket.ClientSocketClass prvClientSocket { get; set; }
        public string Name
        {
            get { return this.GetValue<string>("Name"); }
            set { this.SetValue<string>("Name", value); }
        }

        public bool NameCheckBox
        {
            get { return this.GetValue<bool>("NameCheckBox"); }
            set { this.SetValue<bool>("NameCheckBox", value); }
        }

        public int SelectedNameComboBoxIndex
        {
            get { return this.GetValue<int>("SelectedNameComboBoxIndex"); }
            set { this.SetValue<int>("SelectedNameComboBoxIndex", value); }
        }
        public BuffetItem SelectedBuffetItem
        {
            get { return this.GetValue<BuffetItem>("SelectedBuffetItem"); }
            set { this.SetValue<BuffetItem>("SelectedBuffetItem", value); }
        }

        public Solmevel.Presentation.ObservableCollection<BuffetItem> BuffetItems 
        {
            get { return this.GetValue<Solmevel.Presentation.ObservableCollection<BuffetItem>>("BuffetItems"); }
            set { this.SetValue<Solmevel.Presentation.ObservableCollection<BuffetItem>>("BuffetItems", value); }
        }

        /// <summary>
        /// BuffetItems is created before the handlers are subscribed, so a completion handler never
        /// finds it null.
        /// </summary>
        public SearchBuffetItemsViewModel(ClientSocket.ClientSocketClass clientSocket, SearchBuffetItemsWindow searchBuffetItemsWindow)
        {
            prvClientSocket = clientSocket;
            prvSearchBuffetItemsWindow = searchBuffetItemsWindow;

            BuffetItems = new Solmevel.Presentation.ObservableCollection<BuffetItem>();

            prvClientSocket.DeleteBuffetItemCompleted += new EventHandler<ClientSocketClass.DeleteBuffetItemCompletedEventArgs>(PrvClientSocket_DeleteBuffetItemCompleted);
            prvClientSocket.GetBuffetItemsCompleted += new EventHandler<ClientSocketClass.GetBuffetItemsCompletedEventArgs>(PrvClientSocket_GetBuffetItemsCompleted);
        }

        /// <summary>
        /// Handles the reply to Search in three ways. A transport error (e.Error set) shows the
        /// generic text from App.GetMessage(null). A non-success Result shows the text for that
        /// result. Success replaces the list contents. Both failure paths leave the current list as
        /// it was.
        /// </summary>
        private void PrvClientSocket_GetBuffetItemsCompleted(object sender, ClientSocketClass.GetBuffetItemsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // The list is cleared before the emptiness check, so a successful search with
                    // no matches empties the grid and then shows an information message.
                    BuffetItems.Clear();
                    if (e.BuffetItems != null && e.BuffetItems.Count > 0)
                    {
                        BuffetItems.AddRange(e.BuffetItems);
                    }
                    else
                    {
                        ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, "هیچ داده ای برای نمایش وجود ندارد.", "آگاهی", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    }
                }
                else//Result not Success
                {
                    Program.Logger.AddLog("Error in PrvClientSocket_GetBuffetItemsCompleted " + e.Result, Solmevel.LoggingLevel.Crucial);
                    ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
            }
            else//e.Error != null
            {
                Program.Logger.AddLog("Error in PrvClientSocket_GetBuffetItemsCompleted", e.Error, Solmevel.LoggingLevel.Crucial);
                ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }


        /// <summary>
        /// Item waiting for the server to confirm its deletion. Delete sets it, and the delete
        /// handler clears it on every outcome.
        /// </summary>
        BuffetItem prvBuffetItemToDelete = null;
        private void PrvClientSocket_DeleteBuffetItemCompleted(object sender, ClientSocketClass.DeleteBuffetItemCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // Removal uses the stored reference rather than SelectedBuffetItem, because
                    // the selection can change while the request is in flight.
                    if (prvBuffetItemToDelete != null)
                    {
                        BuffetItems.Remove(prvBuffetItemToDelete);
                        prvBuffetItemToDelete = null;
                    }
                }
                else//e.Result != Success
                {
                    prvBuffetItemToDelete = null;
                    Program.Logger.AddLog("Error in PrvClientSocket_DeleteBuffetItemCompleted " + e.Result, Solmevel.LoggingLevel.Crucial);
                    ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
            }
            else//e.Error != null
            {
                prvBuffetItemToDelete = null;
                Program.Logger.AddLog("Error in PrvClientSocket_DeleteBuffetItemCompleted", e.Error, Solmevel.LoggingLevel.Crucial);
                ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }


        SearchBuffetItemsWindow prvSearchBuffetItemsWindow;
        /// <summary>
        /// Builds the pattern from Name and the combo index. For Name "tea", index 0 gives "%tea%",
        /// 1 gives "tea%" and 2 gives "%tea". If NameCheckBox is unchecked, or the index is outside
        /// 0–2, the pattern stays null and is sent as null.
        /// </summary>
        private void Search()
        {
            // Blocks a search whose name filter is enabled but empty, so no request is sent in
            // that case.
            if(NameCheckBox && string.IsNullOrEmpty(Name))
                ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, "لطفا نام آیتم را وارد و یا فیلتر جستجوی نام را از حالت انتخاب خارج نمایید.", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            else
            {
                string searchPattern = null;
                if (NameCheckBox)
                {
                    switch (SelectedNameComboBoxIndex)
                    {
                        case 0://Contain
                            searchPattern = "%" + Name + "%";
                            break;
                        case 1://StartWith
                            searchPattern = Name + "%";
                            break;
                        case 2://EndWith
                            searchPattern = "%" + Name;
                            break;
                    }
                }
                // Results arrive later in PrvClientSocket_GetBuffetItemsCompleted; this call does
                // not touch BuffetItems.
                prvClientSocket.GetBuffetItemsAsync(App.Token, searchPattern);
            }
        }

        /// <summary>
        /// Opens the item dialog with null in place of an item and blocks until it closes.
        /// </summary>
        private void Add()
        {
            NewBuffetItemWindow newBuffetItemWindow = new NewBuffetItemWindow(null, prvClientSocket);
            newBuffetItemWindow.ShowDialog();
        }
        /// <summary>
        /// Passes the selected item itself to the dialog; a selection is required first.
        /// </summary>
        private void Edit()
        {
            if (SelectedBuffetItem == null)
                ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, "لطفا یک آیتم بوفه را انتخاب نمایید.", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            else
            {
                var newBuffetItemWindow = new NewBuffetItemWindow(SelectedBuffetItem, prvClientSocket);
                newBuffetItemWindow.ShowDialog();
            }
        }
        private void Delete()
        {
            if (SelectedBuffetItem == null)
                ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, "لطفا یک آیتم بوفه را انتخاب نمایید.", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Stop);
            else
            {
                var result = ExMessageBoxWpf.ShowMessageBox(prvSearchBuffetItemsWindow, "آیا جهت حذف آیتم مورد نظر اطمینان دارید؟", "هشدار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question);
                if (result == MessageResult.Yes)
                {
                    prvBuffetItemToDelete = SelectedBuffetItem;
                    // The item is stored before the request is sent so the completion handler
                    // knows which one to remove. ID.Value requires the selected item to have an
                    // ID.
                    prvClientSocket.DeleteBuffetItemAsync(App.Token, SelectedBuffetItem.ID.Value);
                }
            }
        }

        /// <summary>
        /// Returns the filter to its starting state: name cleared, mode index 0 (the contains
        /// pattern in Search) and the name filter disabled.
        /// </summary>
        private void ResetSearchItem()
        {
            Name = null;
            SelectedNameComboBoxIndex = 0;
            NameCheckBox = false;
        }

    }
}
