/*
 * Backs a WPF window where the user picks relay outputs (a relay device ID plus an index on that
 * device) and attaches them to an item as item-card rows, which Register copies into outItemCards.
 * The constructor hooks the socket's completion events and queues an asynchronous device request.
 * The GetDevicesCompleted handler drives both the first load, which fills ItemCardsList from the
 * edited or original list, and every later search, which rebuilds RelayDetailsList from relay
 * details, item cards and items. The pageLoadNotCompleted and prvSearchClicked flags decide which
 * of those paths a completion takes. Add copies checked relays into ItemCardsList, and Cancel
 * unhooks the events and closes the window.
 */
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Every bindable property below is read and written through the base class's GetValue and
    /// SetValue. The window binds to these properties, and the private handlers below fill them.
    /// </summary>
    public class SpecialRelaySettingsViewModel : Solmevel.Presentation.PresentationEntity
    {
        /// <summary>
        /// Passed as the device-type filter on every GetDevicesAsync call in this class, so each
        /// device list contains only devices of this type.
        /// </summary>
        private const byte RelayDeviceType = 3;

        /// <summary>
        /// Search sets this to true just before it requests devices, and GetDevicesCompleted clears
        /// it. This lets the shared completion handler tell a search result from the constructor's
        /// initial request, which leaves it false.
        /// </summary>
        private bool prvSearchClicked;
        /// <summary>
        /// Created when the view model is constructed, from the configured server address and
        /// binding options. The constructor hooks its completion events and Cancel unhooks them.
        /// </summary>
        private ClientSocketClass prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
        /// <summary>
        /// Holds the devices from the last successful GetDevices completion and is replaced on each
        /// one. Rows built here take their DeviceName by matching a relay ID against a device ID in
        /// this list.
        /// </summary>
        private List<DeviceViewModel> prvDeviceList = new List<DeviceViewModel>();
        /// <summary>
        /// Relay rows gathered for the current search. Each search resets it before refilling it,
        /// and it is the source that RelayDetailsList is built from.
        /// </summary>
        private List<RelayDetailsDataModel> prvRelayDetailsLs = new List<RelayDetailsDataModel>();
        private List<ItemCardsDataModel> prvRegisteredItemCardsList = new List<ItemCardsDataModel>();
        /// <summary>
        /// Filled once, during the first successful load. It is used only to look up the Alias of
        /// the item-card rows built at that time, matching on both relay ID and relay index.
        /// </summary>
        private List<RelayDetailsDataModel> prvOnLoadRelayDetailsList;

        /// <summary>
        /// Stays true from construction until a first load succeeds. While it is true, each
        /// successful GetDevices completion retries the initial load, so a failed
        /// GetAllRelayDetails is attempted again on the next completion.
        /// </summary>
        public bool pageLoadNotCompleted;

        /// <summary>
        /// The rows the caller passed in. They are used on first load only when EditedItemCardsList
        /// is null and this list is non-empty.
        /// </summary>
        public List<ItemCardsDataModel> OriginalItemCardsList;
        /// <summary>
        /// Takes precedence over OriginalItemCardsList on first load whenever it is non-null, even
        /// if it is empty.
        /// </summary>
        public List<ItemCardsDataModel> EditedItemCardsList;

        /// <summary>
        /// Item-card assignments gathered during a search. A relay counts as carded when an entry
        /// matches both its RelayId and its RelayIndex.
        /// </summary>
        public List<ItemCardsDataModel> itemCardsLS = new List<ItemCardsDataModel>();
        /// <summary>
        /// Items returned by GetItems during a search. An item whose RelayID and RelayIndex equal a
        /// relay's also marks that relay as occupied.
        /// </summary>
        public List<Item> itemsLs = new List<Item>();
        /// <summary>
        /// Cards loaded during the first load with no filters. They are used to resolve CardSerial
        /// from CardID and are handed to every ItemCardsViewModel created here.
        /// </summary>
        public List<Card> cardList;

        /// <summary>
        /// Used as the owner of message boxes, for its busy indicator and dispatcher, and closed by
        /// Cancel.
        /// </summary>
        public SpecialRelaySettingsWindow specialRelaySettingsWindow;

        /// <summary>
        /// Taken from the constructor's itemId argument, with null stored as 0.
        /// </summary>
        private int prvItemId;
        public ItemCardsViewModel SelectedItemCard
        {
            get { return GetValue<ItemCardsViewModel>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// The rows the user is assigning; Register turns them into outItemCards. Whenever the
        /// collection object is replaced, ItemCardsList_CollectionChanged must be attached again so
        /// that removing a row unchecks its relay.
        /// </summary>
        public Solmevel.Presentation.ObservableCollection<ItemCardsViewModel> ItemCardsList
        {
            get { return GetValue<Solmevel.Presentation.ObservableCollection<ItemCardsViewModel>>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Search results shown to the user. Search replaces it with an empty collection, and each
        /// search path in GetDevicesCompleted replaces it again.
        /// </summary>
        public Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel> RelayDetailsList
        {
            get { return GetValue<Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel>>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Null until Register runs. After that it holds one data model per ItemCardsList row, in
        /// the same order.
        /// </summary>
        public List<ItemCardsDataModel> outItemCards { get; set; }
        public int RelayId
        {
            get
            {
                return GetValue<int>();
            }
            set
            {
                SetValue(value);
            }
        }
        public byte RelayIndex
        {
            get
            {
                return GetValue<byte>();
            }
            set
            {
                SetValue(value);
            }
        }
        public string Alias
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }
        public string DeviceName
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }
        /// <summary>
        /// Search criterion toggle. When it is set, Search requires a non-empty RelayName and sends
        /// a name pattern with the device request.
        /// </summary>
        public bool NameIsChecked
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
            }
        }
        /// <summary>
        /// Search criterion toggle. When it is set, Free and NotFree choose which relays the search
        /// results keep.
        /// </summary>
        public bool StatusIsChecked
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
            }
        }
        /// <summary>
        /// Selects the wildcard form that ConditionStatementCheck builds from RelayName.
        /// </summary>
        public int SelectedCondition
        {
            get
            {
                return GetValue<int>();
            }
            set
            {
                SetValue(value);
            }
        }
        /// <summary>
        /// Name text used for the name search. Search sets it to null when NameIsChecked is off.
        /// </summary>
        public string RelayName
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }
        /// <summary>
        /// When the status search is on, keeps only relays that have neither an item card nor an
        /// item on the same relay ID and index.
        /// </summary>
        public bool Free
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
            }
        }
        /// <summary>
        /// When the status search is on, keeps only relays that have an item card or an item, and
        /// marks them checked.
        /// </summary>
        public bool NotFree
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
            }
        }
        public bool RelayChecked
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
            }
        }
        public Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel> SelectedRelays
        {
            get
            {
                return GetValue<Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel>>();
            }
            set
            {
                SetValue(value);
            }
        }
        public string WindowTitle
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Sets up both collections, stores the caller's lists, and hooks four socket events before
        /// starting the first device request. Because the busy indicator is shown here, the
        /// GetDevicesCompleted paths are what hide it again.
        /// </summary>
        public SpecialRelaySettingsViewModel(SpecialRelaySettingsWindow specialRelaySettingsWindow,List<ItemCardsDataModel> originalItemCardsList,List<ItemCardsDataModel> editedItemCardsList , int? itemId , string itemName)
        {
            ItemCardsList = new Solmevel.Presentation.ObservableCollection<ItemCardsViewModel>();
            // Attached here and again wherever ItemCardsList is replaced, because the handler
            // belongs to one collection instance.
            ItemCardsList.CollectionChanged += ItemCardsList_CollectionChanged;
            RelayDetailsList = new Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel>();
            OriginalItemCardsList = originalItemCardsList;
            EditedItemCardsList = editedItemCardsList;
            this.prvItemId = itemId ?? 0;
            prvSearchClicked = false;
            this.specialRelaySettingsWindow = specialRelaySettingsWindow;
            prvClientSocket.GetDevicesCompleted += prvClientSocket_GetDevicesCompleted;
            prvClientSocket.GetItemCardsByRelayIdCompleted += prvClientSocket_GetItemCardsByRelayIdCompleted;
            prvClientSocket.GetRelayDetailsByIdCompleted += prvClientSocket_GetRelayDetailsByIdCompleted;
            prvClientSocket.GetAllRelayDetailsCompleted += prvClientSocket_GetAllRelayDetailsCompleted;
            // Makes the first GetDevices completion run the initial-load branch.
            pageLoadNotCompleted = true;
            specialRelaySettingsWindow.uxBusyIndicator.Show();
            // The work item only marshals back onto the window's dispatcher, so GetDevicesAsync is
            // called on the UI thread. A null name filter asks for all relay devices, and the
            // result arrives in prvClientSocket_GetDevicesCompleted.
            System.Threading.ThreadPool.QueueUserWorkItem(s =>
            {
                specialRelaySettingsWindow.Dispatcher.Invoke(new Action(() =>
                {
                    this.prvClientSocket.GetDevicesAsync(App.Token, null, RelayDeviceType);
                }));
            });
        }
        /// <summary>
        /// On a successful result, replaces prvRelayDetailsLs with new models that copy only
        /// RelayId, RelayIndex and Alias from each returned row. A non-success result shows that
        /// result's message, and a transport error is logged and shows a generic message.
        /// </summary>
        private void prvClientSocket_GetAllRelayDetailsCompleted(object sender, ClientSocketClass.GetAllRelayDetailsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.Success)
                {
                    prvRelayDetailsLs = new List<RelayDetailsDataModel>();
                    foreach (Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel r in e.relayDetailsList)
                    {
                        RelayDetailsDataModel pr = new RelayDetailsDataModel();
                        pr.RelayId = r.RelayId;
                        pr.RelayIndex = r.RelayIndex;
                        pr.Alias = r.Alias;
                        prvRelayDetailsLs.Add(pr);
                    }
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.ReturnedValue),
                           "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_GetRelayDetails", e.Error);
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(),
               "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
            }
        }

        /// <summary>
        /// Works the same way as the all-relay-details handler, but reads e.Result and
        /// e.RelayDetailsList. It also replaces prvRelayDetailsLs wholesale rather than appending
        /// to it.
        /// </summary>
        private void prvClientSocket_GetRelayDetailsByIdCompleted(object sender, ClientSocketClass.GetRelayDetailsByIdCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    prvRelayDetailsLs = new List<RelayDetailsDataModel>();
                    foreach (Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel r in e.RelayDetailsList)
                    {
                        RelayDetailsDataModel pr = new RelayDetailsDataModel();
                        pr.RelayId = r.RelayId;
                        pr.RelayIndex = r.RelayIndex;
                        pr.Alias = r.Alias;
                        prvRelayDetailsLs.Add(pr);
                    }
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.Result),
                           "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_GetRelayDetailsByRelayId", e.Error);
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(),
               "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
            }
        }

        /// <summary>
        /// On success, replaces itemCardsLS with new models that copy the card, relay, index,
        /// item-card ID, public flag and item ID of each returned row. Errors are reported in the
        /// same two ways as in the relay-details handlers.
        /// </summary>
        private void prvClientSocket_GetItemCardsByRelayIdCompleted(object sender, ClientSocketClass.GetItemCardsByRelayIdCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.Success)
                {
                    itemCardsLS = new List<ItemCardsDataModel>();
                    foreach (Minolin.CreditManagement.ClientSocket.ItemCardsDataModel r in e.itemCardsList)
                    {
                        ItemCardsDataModel pr = new ItemCardsDataModel();
                        pr.CardID = r.CardID;
                        pr.RelayID = r.RelayID;
                        pr.RelayIndex = r.RelayIndex;
                        pr.ItemCardsId = r.ItemCardsId;
                        pr.IsPublic = r.IsPublic;
                        pr.ItemID = r.ItemID;
                        itemCardsLS.Add(pr);
                    }
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.ReturnedValue),
                           "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_GetItemCardsByRelayId", e.Error);
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(),
               "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
            }
        }

        /// <summary>
        /// The central completion handler. It rebuilds prvDeviceList, then runs the initial load if
        /// pageLoadNotCompleted is set and a search if prvSearchClicked is set. Both can run in one
        /// completion when an earlier load failed. All later server calls in here are synchronous
        /// and run on the thread that raised this event.
        /// </summary>
        private void prvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    prvDeviceList = new List<DeviceViewModel>();
                    foreach (Minolin.CreditManagement.ClientSocket.Device d in e.Devices)
                    {
                        DeviceViewModel pd = new DeviceViewModel();
                        pd.ID = d.ID;
                        pd.Name = d.Name;
                        pd.IP = d.IP;
                        pd.Port = d.Port;
                        prvDeviceList.Add(pd);
                    }
                    Result methodResult;
                    // Initial load: fetches relay details and cards, hides the busy indicator,
                    // then builds ItemCardsList rows with DeviceName, Alias and CardSerial
                    // resolved from the lists fetched here.
                    if (pageLoadNotCompleted)
                    {
                        methodResult = prvClientSocket.GetAllRelayDetails(App.Token, out prvOnLoadRelayDetailsList);
                        if (methodResult == Result.Success)
                        {
                            // The result of this call is not checked; cardList is whatever the out
                            // parameter receives.
                            prvClientSocket.GetCards(App.Token, null, null, null, null, null, out cardList);
                            specialRelaySettingsWindow.uxBusyIndicator.Hide();
                            // Edited rows win over original rows. If neither applies, the empty
                            // collection from the constructor stays in place.
                            if (EditedItemCardsList != null)
                            {
                                // A fresh collection replaces the constructor's, so the removal
                                // handler is attached to it as well.
                                ItemCardsList = new Solmevel.Presentation.ObservableCollection<ItemCardsViewModel>();
                                ItemCardsList.CollectionChanged += ItemCardsList_CollectionChanged;
                                foreach (ItemCardsDataModel ic in EditedItemCardsList)
                                {
                                    ItemCardsViewModel ii = new ItemCardsViewModel(ic, specialRelaySettingsWindow, cardList);
                                    // DeviceName matches the row's RelayID against a device ID.
                                    // Alias needs both RelayID and RelayIndex to match a
                                    // relay-details row.
                                    ii.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == ic.RelayID).Name;
                                    ii.Alias = prvOnLoadRelayDetailsList.FirstOrDefault(n => n.RelayId == ic.RelayID && n.RelayIndex == ic.RelayIndex).Alias;
                                    // Rows without a card keep an empty CardSerial, and only rows
                                    // with a CardID look up a serial number.
                                    if (ic.CardID != null)
                                    {
                                        ii.CardSerial = cardList.FirstOrDefault(n => n.ID == ic.CardID).SerialNumber;
                                    }
                                    ItemCardsList.Add(ii);
                                }
                            }
                            else if (OriginalItemCardsList != null && OriginalItemCardsList.Count > 0)
                            {
                                ItemCardsList = new Solmevel.Presentation.ObservableCollection<ItemCardsViewModel>();
                                ItemCardsList.CollectionChanged += ItemCardsList_CollectionChanged;
                                foreach (ItemCardsDataModel ic in OriginalItemCardsList)
                                {
                                    ItemCardsViewModel ii = new ItemCardsViewModel(ic, specialRelaySettingsWindow, cardList);
                                    ii.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == ic.RelayID).Name;
                                    ii.Alias = prvOnLoadRelayDetailsList.FirstOrDefault(n => n.RelayId == ic.RelayID && n.RelayIndex == ic.RelayIndex).Alias;
                                    if (ic.CardID != null)
                                    {
                                        ii.CardSerial = cardList.FirstOrDefault(n => n.ID == ic.CardID).SerialNumber;
                                    }
                                    ItemCardsList.Add(ii);
                                }
                            }
                            // Cleared only on this success path. If the relay-details call fails,
                            // the flag stays set and the next completion tries the load again.
                            pageLoadNotCompleted = false;
                        }
                        else
                        {
                            specialRelaySettingsWindow.uxBusyIndicator.Hide();
                            Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(methodResult),
                                   "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
                        }
                    }
                    // Search results. Search picks the branch below: a name search, where the
                    // device list was filtered on the server by the name pattern, or a status-only
                    // search over every relay device.
                    if (prvSearchClicked)
                    {
                        if (NameIsChecked)
                        {
                            // Cleared at the start, so any later completion that Search did not
                            // start is not treated as a search.
                            prvSearchClicked = false;
                            // With no matching devices, only the busy indicator is hidden, and
                            // RelayDetailsList stays the empty collection that Search assigned.
                            if (prvDeviceList.Count > 0)
                            {
                                prvRelayDetailsLs = new List<RelayDetailsDataModel>();
                                itemCardsLS = new List<ItemCardsDataModel>();
                                itemsLs = new List<Item>();
                                RelayDetailsList = new Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel>();
                                // Fetches every item with all filters null. Items occupy relays
                                // just as item cards do, so the filters below check both lists.
                                methodResult = prvClientSocket.GetItems(App.Token , null , null , null , null , null , null , null , out List<Item> items);
                                if (methodResult == Result.Success)
                                {
                                    if (items.Count > 0)
                                    {
                                        foreach (Item i in items)
                                        {
                                            itemsLs.Add(i);
                                        }
                                    }
                                    foreach (DeviceViewModel n in prvDeviceList)
                                    {
                                        // For each matched device, fetches its item cards and its
                                        // relay details and appends them to the search lists. The
                                        // result codes of these two calls are not checked.
                                        prvClientSocket.GetItemCardsByRelayId(App.Token, n.ID, out List<ItemCardsDataModel> deviceItemCards);
                                        prvClientSocket.GetRelayDetailsById(App.Token, n.ID, out List<RelayDetailsDataModel> deviceRelayDetails);
                                        specialRelaySettingsWindow.uxBusyIndicator.Hide();
                                        if (deviceRelayDetails.Count > 0)
                                        {
                                            foreach (RelayDetailsDataModel r in deviceRelayDetails)
                                            {
                                                prvRelayDetailsLs.Add(r);
                                            }
                                        }
                                        if (deviceItemCards.Count > 0)
                                        {
                                            foreach (ItemCardsDataModel ic in deviceItemCards)
                                            {
                                                itemCardsLS.Add(ic);
                                            }
                                        }
                                    }
                                    if (StatusIsChecked)
                                    {
                                        // Free filter, first pass: a relay is kept only when the
                                        // inner loop runs to the end without a match. When that
                                        // happens, j equals itemCardsLS.Count, which means no item
                                        // card shares its relay ID and index.
                                        if (Free)
                                        {
                                            for (int i = 0; i < prvRelayDetailsLs.Count; i++)
                                            {
                                                RelayDetailsDataModel rd = prvRelayDetailsLs[i];
                                                int j;
                                                for (j = 0; j < itemCardsLS.Count; j++)
                                                {
                                                    if (rd.RelayId == itemCardsLS.ElementAt(j).RelayID && rd.RelayIndex == itemCardsLS.ElementAt(j).RelayIndex)
                                                        break;
                                                }
                                                if (j == itemCardsLS.Count)
                                                {
                                                    RelayDetailsViewModel rdvm = new RelayDetailsViewModel(rd);
                                                    rdvm.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == rd.RelayId).Name;
                                                    RelayDetailsList.Add(rdvm);
                                                }
                                            }
                                            // Free filter, second pass: drops kept relays that an
                                            // item occupies. For example, relay (5, 3) with no
                                            // card but an item at RelayID 5 and RelayIndex 3 is
                                            // removed, while relay (5, 4) with neither stays.
                                            if (RelayDetailsList != null && RelayDetailsList.Count > 0)
                                            {
                                                // Matches are collected first and removed
                                                // afterwards, because removing from the collection
                                                // while iterating it with foreach would invalidate
                                                // the enumerator.
                                                List<RelayDetailsViewModel> rdLst = new List<RelayDetailsViewModel>();
                                                foreach (RelayDetailsViewModel rD in RelayDetailsList)
                                                {
                                                    int j;
                                                    for (j = 0; j < itemsLs.Count; j++)
                                                        if (rD.RelayId == itemsLs.ElementAt(j).RelayID && rD.RelayIndex == ((rD.RelayId == itemsLs[j].RelayID && itemsLs[j].RelayIndex != null) ? Convert.ToInt32(itemsLs[j].RelayIndex) : (int?)null))
                                                            break;
                                                    if (j != itemsLs.Count)
                                                    {
                                                        rdLst.Add(rD);
                                                    }
                                                }
                                                foreach (RelayDetailsViewModel r in rdLst)
                                                {
                                                    RelayDetailsList.Remove(r);
                                                }
                                            }
                                        }
                                        else 
                                        {
                                            for (int i = 0; i < prvRelayDetailsLs.Count; i++)
                                            {
                                                RelayDetailsDataModel rd = prvRelayDetailsLs[i];
                                                int j;
                                                for (j = 0; j < itemCardsLS.Count; j++)
                                                {
                                                    if (rd.RelayId == itemCardsLS.ElementAt(j).RelayID && rd.RelayIndex == itemCardsLS.ElementAt(j).RelayIndex)
                                                        break;
                                                }
                                                if (j != itemCardsLS.Count)
                                                {
                                                    RelayDetailsViewModel rdvm = new RelayDetailsViewModel(rd);
                                                    rdvm.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == rd.RelayId).Name;
                                                    rdvm.RelayChecked = true;
                                                    RelayDetailsList.Add(rdvm);
                                                }
                                            }
                                            for (int i = 0; i < prvRelayDetailsLs.Count; i++)
                                            {
                                                RelayDetailsDataModel rd = prvRelayDetailsLs[i];
                                                int j;
                                                for (j = 0; j < itemsLs.Count; j++)
                                                    if (rd.RelayId == itemsLs.ElementAt(j).RelayID && rd.RelayIndex == ((rd.RelayId == itemsLs[j].RelayID && itemsLs[j].RelayIndex != null) ? Convert.ToInt32(itemsLs[j].RelayIndex) : (int?)null))
                                                        break;
                                                if (j != itemsLs.Count)
                                                {
                                                    RelayDetailsViewModel rdvm = new RelayDetailsViewModel(rd);
                                                    rdvm.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == rd.RelayId).Name;
                                                    rdvm.RelayChecked = true;
                                                    RelayDetailsList.Add(rdvm);
                                                }
                                            } 
                                        }
                                    }
                                    else
                                    {
                                        // No status filter: every relay of the matched devices is
                                        // listed, and it is pre-checked when an item card holds
                                        // its relay ID and index.
                                        int j;
                                        for (int i = 0; i < prvRelayDetailsLs.Count; i++)
                                        {
                                            RelayDetailsDataModel rd = prvRelayDetailsLs[i];
                                            for (j = 0; j < itemCardsLS.Count; j++)
                                            {
                                                if (rd.RelayId == itemCardsLS.ElementAt(j).RelayID && rd.RelayIndex == itemCardsLS.ElementAt(j).RelayIndex)
                                                    break;
                                            }
                                            RelayDetailsViewModel relayDetailsVM = new RelayDetailsViewModel(rd);
                                            relayDetailsVM.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == rd.RelayId).Name;
                                            if (j != itemCardsLS.Count)
                                            {
                                                relayDetailsVM.RelayChecked = true;
                                            }
                                            RelayDetailsList.Add(relayDetailsVM);
                                        }

                                        // A second pass also checks relays that an item occupies.
                                        // A relay with both a card and an item simply ends up
                                        // checked.
                                        if (RelayDetailsList != null)
                                        {
                                            foreach (RelayDetailsViewModel rd in RelayDetailsList)
                                            {
                                                for (j = 0; j < itemsLs.Count; j++)
                                                    if (rd.RelayId == itemsLs.ElementAt(j).RelayID && rd.RelayIndex == ((rd.RelayId == itemsLs[j].RelayID && itemsLs[j].RelayIndex != null) ? Convert.ToInt32(itemsLs[j].RelayIndex) : (int?)null))
                                                        break;
                                                if (j != itemsLs.Count)
                                                {
                                                    rd.RelayChecked = true;
                                                }
                                            }
                                        } 
                                    }
                                }
                                else
                                {
                                    specialRelaySettingsWindow.uxBusyIndicator.Hide();
                                }
                            }
                            else
                            {
                                specialRelaySettingsWindow.uxBusyIndicator.Hide();
                            }
                        }
                        else
                        {
                            // Status-only search: the devices were requested without a name
                            // pattern. All item cards, all relay details and all items are
                            // fetched, and only the GetItems result decides whether results are
                            // built.
                            prvSearchClicked = false;
                            if (prvDeviceList.Count > 0)
                            {
                                prvClientSocket.GetAllItemCards(App.Token, out List<ItemCardsDataModel> itemCards);
                                prvClientSocket.GetAllRelayDetails(App.Token, out List<RelayDetailsDataModel> rDL);
                                methodResult = prvClientSocket.GetItems(App.Token, null, null, null, null, null, null, null, out List<Item> itemsL);
                                specialRelaySettingsWindow.uxBusyIndicator.Hide();
                                if (methodResult == Result.Success)
                                {
                                    prvRelayDetailsLs = new List<RelayDetailsDataModel>();
                                    itemCardsLS = new List<ItemCardsDataModel>();
                                    itemsLs = new List<Item>();
                                    RelayDetailsList = new Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel>();
                                    if (rDL.Count > 0)
                                    {
                                        foreach (RelayDetailsDataModel rd in rDL)
                                        {
                                            prvRelayDetailsLs.Add(rd);
                                        }
                                    }
                                    // Only itemCards is tested for null here, while rDL and itemsL
                                    // are used directly through Count.
                                    if (itemCards != null)
                                    {
                                        foreach (ItemCardsDataModel ic in itemCards)
                                        {
                                            itemCardsLS.Add(ic);
                                        }
                                    }
                                    if (itemsL.Count > 0)
                                    {
                                        foreach (Item i in itemsL)
                                        {
                                            itemsLs.Add(i);
                                        }
                                    }
                                    if (StatusIsChecked)
                                    {
                                        // Same two-pass Free filter as in the name search: first
                                        // drop relays that have an item card, then drop those that
                                        // an item occupies.
                                        if (Free)
                                        {
                                            int j;
                                            for (int i = 0; i < prvRelayDetailsLs.Count; i++)
                                            {
                                                RelayDetailsDataModel rd = prvRelayDetailsLs[i];
                                                for (j = 0; j < itemCardsLS.Count; j++)
                                                {
                                                    if (rd.RelayId == itemCardsLS.ElementAt(j).RelayID && rd.RelayIndex == itemCardsLS.ElementAt(j).RelayIndex)
                                                        break;
                                                }
                                                if (j == itemCardsLS.Count)
                                                {
                                                    RelayDetailsViewModel rdvm = new RelayDetailsViewModel(rd);
                                                    rdvm.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == rd.RelayId).Name;
                                                    RelayDetailsList.Add(rdvm);
                                                }
                                            }
                                            if (RelayDetailsList != null && RelayDetailsList.Count > 0)
                                            {
                                                List<RelayDetailsViewModel> rdLst = new List<RelayDetailsViewModel>();
                                                foreach (RelayDetailsViewModel rD in RelayDetailsList)
                                                {
                                                    int i;
                                                    for (i = 0; i < itemsLs.Count; i++)
                                                        if (rD.RelayId == itemsLs.ElementAt(i).RelayID && rD.RelayIndex == ((rD.RelayId == itemsLs[i].RelayID && itemsLs[i].RelayIndex != null) ? Convert.ToInt32(itemsLs[i].RelayIndex) : (int?)null))
                                                            break;
                                                    if (i != itemsLs.Count)
                                                    {
                                                        rdLst.Add(rD);
                                                    }
                                                }
                                                foreach (RelayDetailsViewModel r in rdLst)
                                                {
                                                    RelayDetailsList.Remove(r);
                                                }
                                            }
                                        }
                                        else if (NotFree)
                                        {
                                            for (int i = 0; i < prvRelayDetailsLs.Count; i++)
                                            {
                                                RelayDetailsDataModel rd = prvRelayDetailsLs[i];
                                                int j;
                                                for (j = 0; j < itemCardsLS.Count; j++)
                                                {
                                                    if (rd.RelayId == itemCardsLS.ElementAt(j).RelayID && rd.RelayIndex == itemCardsLS.ElementAt(j).RelayIndex)
                                                        break;
                                                }
                                                if (j != itemCardsLS.Count)
                                                {
                                                    RelayDetailsViewModel rdvm = new RelayDetailsViewModel(rd);
                                                    rdvm.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == rd.RelayId).Name;
                                                    rdvm.RelayChecked = true;
                                                    RelayDetailsList.Add(rdvm);
                                                }
                                            }
                                            for (int i = 0; i < prvRelayDetailsLs.Count; i++)
                                            {
                                                RelayDetailsDataModel rd = prvRelayDetailsLs[i];
                                                int j;
                                                for (j = 0; j < itemsLs.Count; j++)
                                                    if (rd.RelayId == itemsLs.ElementAt(j).RelayID && rd.RelayIndex == ((rd.RelayId == itemsLs[j].RelayID && itemsLs[j].RelayIndex != null) ? Convert.ToInt32(itemsLs[j].RelayIndex) : (int?)null))
                                                        break;
                                                if (j != itemsLs.Count)
                                                {
                                                    RelayDetailsViewModel rdvm = new RelayDetailsViewModel(rd);
                                                    rdvm.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == rd.RelayId).Name;
                                                    rdvm.RelayChecked = true;
                                                    RelayDetailsList.Add(rdvm);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            int j;
                                            for (int i = 0; i < prvRelayDetailsLs.Count; i++)
                                            {
                                                RelayDetailsDataModel rd = prvRelayDetailsLs[i];
                                                for (j = 0; j < itemCardsLS.Count; j++)
                                                {
                                                    if (rd.RelayId == itemCardsLS.ElementAt(j).RelayID && rd.RelayIndex == itemCardsLS.ElementAt(j).RelayIndex)
                                                        break;
                                                }
                                                RelayDetailsViewModel rdvm = new RelayDetailsViewModel(rd);
                                                rdvm.DeviceName = prvDeviceList.FirstOrDefault(n => n.ID == rd.RelayId).Name;
                                                if(j != itemCardsLS.Count)
                                                {
                                                    rdvm.RelayChecked= true;
                                                }
                                                RelayDetailsList.Add(rdvm);
                                            }

                                            if (RelayDetailsList != null && RelayDetailsList.Count > 0)
                                            {
                                                foreach (RelayDetailsViewModel rd in RelayDetailsList)
                                                {
                                                    for (j = 0; j < itemsLs.Count; j++)
                                                        if (rd.RelayId == itemsLs.ElementAt(j).RelayID && rd.RelayIndex == ((rd.RelayId == itemsLs[j].RelayID && itemsLs[j].RelayIndex != null) ? Convert.ToInt32(itemsLs[j].RelayIndex) : (int?)null))
                                                            break;
                                                    if (j != itemsLs.Count)
                                                    {
                                                        rd.RelayChecked = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                specialRelaySettingsWindow.uxBusyIndicator.Hide();
                            }
                        }
                        // Runs after either search path. A checked relay that already has an item
                        // card or an item gets DisableRelayEdit, and Add then refuses to create a
                        // row for it.
                        if (RelayDetailsList != null && RelayDetailsList.Count > 0)
                        {
                            foreach (RelayDetailsViewModel rD in RelayDetailsList)
                            {
                                if (rD.RelayChecked)
                                {
                                    // The card lookup compares index as a byte, and the item
                                    // lookup compares the item's RelayIndex against the relay's
                                    // RelayIndex directly.
                                    ItemCardsDataModel it = itemCardsLS.FirstOrDefault(n => n.RelayID == rD.RelayId && n.RelayIndex == (byte?)rD.RelayIndex);
                                    Item i = itemsLs.FirstOrDefault(n => n.RelayID == rD.RelayId && n.RelayIndex == rD.RelayIndex);
                                    if (it != null || i != null)
                                    {
                                        rD.DisableRelayEdit = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    specialRelaySettingsWindow.uxBusyIndicator.Hide();
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.Result),
                           "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
                }
            }
            else
            {
                specialRelaySettingsWindow.uxBusyIndicator.Hide();
                Program.Logger.AddLog("prvClientSocket_GetDevices", e.Error);
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(),
               "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(specialRelaySettingsWindow));
            }
        }
        /// <summary>
        /// Validates the criteria, clears any that are switched off so the completion handler does
        /// not read stale Free or NotFree values, and empties RelayDetailsList. It then sets
        /// prvSearchClicked and starts a device request whose completion builds the results.
        /// </summary>
        private void Search()
        {
            // At least one of the name and status criteria must be on; otherwise a warning is
            // shown and nothing is requested.
            if (!NameIsChecked && !StatusIsChecked)
            {
                MessageBox.Show("شما باید حداقل یک ویژگی را انتخاب کنید!", "اخطار", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            else if (NameIsChecked && string.IsNullOrEmpty(RelayName))
            {
                MessageBox.Show("نام رله نمیتواند خالی باشد!", "اخطار", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            else
            {
                if (!NameIsChecked)
                {
                    RelayName = null;
                }
                if (!StatusIsChecked)
                {
                    Free = false;
                    NotFree = false;
                }
                RelayDetailsList = new Solmevel.Presentation.ObservableCollection<RelayDetailsViewModel>();
                if (NameIsChecked)
                {
                    // The flag must be set before the request is queued, so that the completion
                    // handler takes the search path.
                    prvSearchClicked = true;
                    specialRelaySettingsWindow.uxBusyIndicator.Show();
                    System.Threading.ThreadPool.QueueUserWorkItem(s =>
                    {
                        specialRelaySettingsWindow.Dispatcher.Invoke(new Action(() =>
                        {
                            // The device request carries the wildcard pattern from
                            // ConditionStatementCheck. For example, RelayName "Pump" with
                            // SelectedCondition 1 sends "Pump%".
                            this.prvClientSocket.GetDevicesAsync(App.Token, (ConditionStatementCheck(RelayName, SelectedCondition)), RelayDeviceType);
                        }));
                    });
                }
                else
                {
                    // Status-only search: the device request has no name filter, and the handler
                    // then fetches every relay detail, item card and item itself.
                    prvSearchClicked = true;
                    specialRelaySettingsWindow.uxBusyIndicator.Show();
                    System.Threading.ThreadPool.QueueUserWorkItem(s =>
                    {
                        specialRelaySettingsWindow.Dispatcher.Invoke(new Action(() =>
                        {
                            this.prvClientSocket.GetDevicesAsync(App.Token, null, RelayDeviceType);
                        }));
                    });
                }
            }
        }
        /// <summary>
        /// Sets duplicate to true when any row in ItemCardsList on a different relay (a different
        /// ID or index) carries the same card serial. For example, serial "A1" on row (5, 2) makes
        /// a check for (5, 3) a duplicate, but not a check for (5, 2). Rows with a null serial are
        /// skipped, and only cardSerial, relayId and relayIndex affect the result.
        /// </summary>
        public void checkCardSerialNumber(string cardSerial, int cardId, int itemId, int relayId, byte relayIndex, out bool duplicate, List<Minolin.CreditManagement.ClientSocket.Card> cardsList)
        {
            duplicate = false;
            foreach (ItemCardsViewModel i in ItemCardsList)
            {
                if (i.CardSerial != null)
                {
                    if (cardSerial == i.CardSerial && (relayId != i.RelayID || relayIndex != i.RelayIndex))
                    {
                        duplicate = true;
                    }
                }
            }
        }
        /// <summary>
        /// When item-card rows are removed, unchecks the matching search row (same relay ID and
        /// index) so the relay can be picked again. Rows with no match are left alone. Any
        /// exception raised inside the loop is caught and discarded, and every other change action
        /// is ignored.
        /// </summary>
        private void ItemCardsList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    try
                    {
                        foreach (var item in e.OldItems)
                        {
                            ItemCardsViewModel itemCard = item as ItemCardsViewModel;
                            RelayDetailsViewModel relayDetailsViewModel = RelayDetailsList.FirstOrDefault(n => n.RelayId == itemCard.RelayID
                                                                          && n.RelayIndex == itemCard.RelayIndex);
                            if (relayDetailsViewModel != null)
                            {
                                relayDetailsViewModel.RelayChecked = false;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
            }
        }
        /// <summary>
        /// For each checked search row, builds a new item-card row with no backing data model. The
        /// row is skipped when DisableRelayEdit is set, or when an existing row on the same device
        /// ID has the same alias or the same index. For example, with an existing row (5, index 2,
        /// alias "A"), relay (5, 3) with alias "A" is skipped, while relay (6, 2) is added.
        /// </summary>
        private void Add()
        {
            ItemCardsViewModel item;
            bool contains;
            foreach (RelayDetailsViewModel r in RelayDetailsList)
            {
                contains = false;
                if (r.RelayChecked)
                {
                    item = new ItemCardsViewModel(null, specialRelaySettingsWindow, cardList);
                    item.RelayID = r.RelayId.Value;
                    item.RelayIndex = r.RelayIndex.Value;
                    item.DeviceName = r.DeviceName;
                    item.Alias = r.Alias;
                    item.RelayIndex = r.RelayIndex.Value;
                    foreach (ItemCardsViewModel i in ItemCardsList)
                    {
                        if (i.RelayID == item.RelayID)
                        {
                            if (i.Alias == item.Alias || i.RelayIndex == item.RelayIndex)
                            {
                                contains = true;
                            }
                        }
                    }
                    if (contains || r.DisableRelayEdit)
                    {
                        continue;
                    }
                    ItemCardsList.Add(item);
                }
            }
        }
        /// <summary>
        /// Register runs first so that outItemCards is filled before Cancel closes the window.
        /// </summary>
        private void RegisterAndExit()
        {
            Register();
            Cancel();
        }
        /// <summary>
        /// Builds a new outItemCards from ItemCardsList, copying relay ID, index and the public
        /// flag for each row. CardID is copied only when the row has one, and ItemCardsId only when
        /// it is non-zero, so new rows keep the data model's defaults for those fields.
        /// </summary>
        private void Register()
        {
            outItemCards = new List<ItemCardsDataModel>();
            for (int i = 0; i < ItemCardsList.Count; i++)
            {
                ItemCardsDataModel iCarDM = new ItemCardsDataModel();
                iCarDM.RelayID = ItemCardsList.ElementAt(i).RelayID;
                iCarDM.RelayIndex = ItemCardsList.ElementAt(i).RelayIndex;
                iCarDM.IsPublic = ItemCardsList.ElementAt(i).IsPublic;
                if (ItemCardsList.ElementAt(i).CardID != null)
                {
                    iCarDM.CardID = ItemCardsList.ElementAt(i).CardID.Value;
                }
                if (ItemCardsList.ElementAt(i).ItemCardsId != 0)
                {
                    iCarDM.ItemCardsId = ItemCardsList.ElementAt(i).ItemCardsId;
                }
                outItemCards.Add(iCarDM);
            }
        }
        /// <summary>
        /// Unhooks the four handlers the constructor attached so the socket stops calling into this
        /// view model, then closes the window.
        /// </summary>
        private void Cancel()
        {
            prvClientSocket.GetDevicesCompleted -= prvClientSocket_GetDevicesCompleted;
            prvClientSocket.GetItemCardsByRelayIdCompleted -= prvClientSocket_GetItemCardsByRelayIdCompleted;
            prvClientSocket.GetRelayDetailsByIdCompleted -= prvClientSocket_GetRelayDetailsByIdCompleted;
            prvClientSocket.GetAllRelayDetailsCompleted -= prvClientSocket_GetAllRelayDetailsCompleted;
            specialRelaySettingsWindow.Close();
        }
        /// <summary>
        /// Wraps input in % wildcards according to condition: 0 puts them on both sides, 1 after,
        /// and 2 before. For example, "Pump" with 0 becomes "%Pump%". Any other condition returns
        /// an empty string.
        /// </summary>
        private string ConditionStatementCheck(string input, int condition)
        {
            string output = "";
            switch (condition)
            {
                case 0:
                    output += ("%" + input + "%"); break;
                case 1:
                    output += (input + "%"); break;
                case 2:
                    output += ("%" + input); break;
                default:
                    break;
            }
            return output;
        }
    }
}
