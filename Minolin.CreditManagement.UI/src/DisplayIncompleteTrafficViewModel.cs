/*
 * Fetches incomplete traffic records from the server through one ClientSocketClass, keeps them in
 * a private master list and mirrors that list into the bound IncompleteTrafficList as
 * IncompleteTrafficViewModel rows. Search and RegisterExitTransaction only start asynchronous
 * requests; the results arrive in the two Completed handlers subscribed in the constructor, which
 * update the master list and call UpdateList, or show an error box. Registering an exit first asks
 * for the exit time in an EnterExitDateTime dialog, and a successful reply removes that card's
 * record from both lists. Cancel detaches the handlers and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Localization;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.CreditManagement.UI
{
    public partial class DisplayIncompleteTrafficViewModel : Solmevel.Presentation.PresentationEntity
    {
        #region Privates

        /// <summary>
        /// Owner window for warning boxes and the window that Cancel closes.
        /// </summary>
        private DisplayIncompleteTrafficWindow prvDisplayIncompleteTrafficWindow;
        /// <summary>
        /// One socket per view model, built from the configured server address; both its completion
        /// events are handled here and detached in Cancel.
        /// </summary>
        private ClientSocketClass prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress,
                                                                            App.BindingOptions);
        /// <summary>
        /// Master copy of the records last returned by the server; UpdateList rebuilds
        /// IncompleteTrafficList from it.
        /// </summary>
        private List<IncompleteTrafficDataModel> prvMainIncompleteTrafficDataModelList;
        #endregion

        #region .Ctors

        public DisplayIncompleteTrafficViewModel(DisplayIncompleteTrafficWindow displayIncompleteTrafficWindow)
        {
            this.prvDisplayIncompleteTrafficWindow = displayIncompleteTrafficWindow;

            // Subscribed here and removed in Cancel, so a change to one must be mirrored in the
            // other.
            this.prvClientSocket.RegisterExitTransactionCompleted += this.PrvClientSocket_RegisterExitTransactionCompleted;
            this.prvClientSocket.GetIncompleteTrafficCompleted += this.PrvClientSocket_GetIncompleteTrafficCompleted;

            this.IncompleteTrafficList = new Solmevel.Presentation.ObservableCollection<IncompleteTrafficViewModel>();
            this.prvMainIncompleteTrafficDataModelList = new List<IncompleteTrafficDataModel>();
        }

        #endregion

        #region Events
        /// <summary>
        /// Checks run in order: transport error first (generic message), then the server's result
        /// code (message looked up for that code), and the master list is replaced only on success.
        /// </summary>
        void PrvClientSocket_GetIncompleteTrafficCompleted(object sender, ClientSocketClass.GetIncompleteTrafficCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.OperationSuccessfully)
                {
                    // A null list leaves the previous records in place, though the view is still
                    // rebuilt from them.
                    if (e.IncompleteTrafficList != null)
                    {
                        prvMainIncompleteTrafficDataModelList.Clear();
                        foreach (IncompleteTrafficDataModel item in e.IncompleteTrafficList)
                        {
                            prvMainIncompleteTrafficDataModelList.Add(item);
                        }
                    }

                    this.UpdateList();
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.ReturnedValue), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        void PrvClientSocket_RegisterExitTransactionCompleted(object sender, ClientSocketClass.RegisterExitTransactionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.ReturnedValue == Result.OperationSuccessfully)
                {
                    // Finds the record by the card serial of the row selected when the reply
                    // arrives; with duplicate serials only the first match is removed.
                    var modelData = this.prvMainIncompleteTrafficDataModelList
                                        .Where( n => n.CardData.SerialNumber == this.SelectedIncompleteTrafficViewModel.CardSerialNumber)
                                            .FirstOrDefault();
                    this.prvMainIncompleteTrafficDataModelList.Remove(modelData);
                    this.UpdateList();
                }

                else if (e.ReturnedValue == Result.TimeOutShouldBeBiggerThanEntryTime)
                {
                    // This result code gets its own fixed message instead of the App.GetMessage
                    // lookup used for other failures.
                    ExMessageBoxWpf.Show("تاریخ یا ساعت خروج کوچک تر از تاریخ یا ساعت ورود است!", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }

                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.ReturnedValue), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        #endregion

        #region Methodes

        /// <summary>
        /// Needs a selected row. The dialog reports a cancel as a time of 00:00:00, so the request
        /// is sent only when some part of the exit time is nonzero; an exit at exactly midnight is
        /// therefore not sent either. The dialog's return value is not used.
        /// </summary>
        private void RegisterExitTransaction()
        {
            if (this.SelectedIncompleteTrafficViewModel != null)
            {
                EnterExitDateTime enterExitDateTIme = new EnterExitDateTime(this.SelectedIncompleteTrafficViewModel.EntranceDateTime);
                DateTime exitDateTime = new DateTime();
                enterExitDateTIme.ShowDialog(out exitDateTime);

                if (exitDateTime.Hour != 0 || exitDateTime.Minute != 0 || exitDateTime.Second != 0)
                {
                    this.prvClientSocket.RegisterExitTransactionAsync(App.Token, this.SelectedIncompleteTrafficViewModel.CardSerialNumber,
                                                                    this.SelectedIncompleteTrafficViewModel.RelayId, this.SelectedIncompleteTrafficViewModel.RelayIndex,
                                                                    exitDateTime);
                }
            }
            else
            {
                ExMessageBoxWpf.Show("شما باید یک تردد را انتخاب کنید!", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning,
                                    this.prvDisplayIncompleteTrafficWindow);
            }
        }

        private void Search()
        {
            if (this.DateSearchCheckBox && !this.FromDate.HasValue && !this.ToDate.HasValue)
            {
                ExMessageBoxWpf.Show("لطفا تاریخ را مشخص نمایید، در غیر این صورت چکباکس را از حالت انتخاب خارج نمایید.",
                                                                "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this.prvDisplayIncompleteTrafficWindow);
            }

            else if (this.DateSearchCheckBox && !this.FromDate.HasValue && this.ToDate.HasValue)
            {
                ExMessageBoxWpf.Show("در صورت تعیین تاریخ انتها، باید تاریخ ابتدا را نیز مشخص نمایید!",
                                                                "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this.prvDisplayIncompleteTrafficWindow);
            }

            else
            {
                // Reached when the filter is unchecked, or checked with a from date; both dates
                // are sent as they stand, so a from date alone is allowed.
                this.prvClientSocket.GetIncompleteTrafficAsync(App.Token, this.FromDate, this.ToDate);
            }
        }

        /// <summary>
        /// Creates new row objects from the master list on every call. Each record must carry
        /// CardData with an EntryDatetime that has a value, because it is read through Value.
        /// </summary>
        private void UpdateList()
        {
            this.IncompleteTrafficList.Clear();
            if (this.prvMainIncompleteTrafficDataModelList != null)
            {
                foreach (IncompleteTrafficDataModel item in this.prvMainIncompleteTrafficDataModelList)
                {
                    IncompleteTrafficViewModel model = new IncompleteTrafficViewModel();
                    model.CardSerialNumber = item.CardData.SerialNumber;
                    model.EntranceDateTime = item.CardData.EntryDatetime.Value;
                    model.RelayId = item.RelayId;
                    model.RelayIndex = item.RelayIndex;
                    model.ItemName = item.ItemName;
                    model.CustomerFullName = item.CardData.CustomerFullName;

                    this.IncompleteTrafficList.Add(model);
                }
            }
        }

        /// <summary>
        /// Detaches the socket handlers before closing so replies to requests still in flight no
        /// longer reach this view model.
        /// </summary>
        private void Cancel()
        {
            this.prvClientSocket.RegisterExitTransactionCompleted -= this.PrvClientSocket_RegisterExitTransactionCompleted;
            this.prvClientSocket.GetIncompleteTrafficCompleted -= this.PrvClientSocket_GetIncompleteTrafficCompleted;

            this.prvDisplayIncompleteTrafficWindow.Close();
        }

        #endregion
    }
}
