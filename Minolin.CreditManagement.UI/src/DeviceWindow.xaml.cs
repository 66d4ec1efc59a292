/*
 * Runs a dialog that creates a new device or edits an existing one on the server, with
 * DeviceViewModel as its binding source. Loading is a chain: the constructor requests device
 * categories, their completion requests device types, and the types completion fills the form from
 * OriginalDevice when a device was passed in. Relay details for an existing device are fetched
 * alongside that chain. Apply validates the form and sends either an add or an edit request; the
 * completion handlers then close the window, reset it for another entry, or offer recovery for
 * relay-type and concurrency conflicts. Relay indexes are edited in a separate SpecialRelayWindow
 * and kept in two lists, the original one from the server and the edited one that dialog returns,
 * and both are sent with an edit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.CreditManagement.UI {
    
    public partial class DeviceWindow : System.Windows.Window {
        
        /// <summary>
        /// The window's own connection to the server. Every request the window makes goes through
        /// it, and its completion events are wired in the constructor; the view model holds a
        /// separate connection of its own.
        /// </summary>
        private Minolin.CreditManagement.ClientSocket.ClientSocketClass prvClientSocket;

        /// <summary>
        /// The form's binding source. After an add that keeps the window open it is replaced with a
        /// fresh instance, so handlers always read it through this property rather than holding on
        /// to an old one.
        /// </summary>
        public DeviceViewModel ViewModel { get; private set; }

        /// <summary>
        /// Passing null opens the window in add mode. A non-null device opens it in edit mode: the
        /// device is stored as OriginalDevice and its relay details are requested next to the
        /// category load.
        /// </summary>
        public DeviceWindow(Minolin.CreditManagement.ClientSocket.Device device)
        {
            this.InitializeComponent();

            this.prvClientSocket = new Minolin.CreditManagement.ClientSocket.ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);

            this.ViewModel = new DeviceViewModel();
            this.DataContext = this.ViewModel;

            // Handlers are attached before any request is sent, so no completion can arrive
            // unhandled.
            this.prvClientSocket.GetDeviceCategoriesCompleted += prvClientSocket_GetDeviceCategoriesCompleted;
            this.prvClientSocket.GetDeviceTypesCompleted += prvClientSocket_GetDeviceTypesCompleted;
            this.prvClientSocket.AddDeviceCompleted += prvClientSocket_AddDeviceCompleted;
            this.prvClientSocket.EditDeviceCompleted += prvClientSocket_EditDeviceCompleted;
            this.prvClientSocket.GetRelayDetailsByIdCompleted += PrvClientSocket_GetRelayDetailsCompleted;
            this.prvClientSocket.GetRelayInfoByDeviceTypeCompleted += PrvClientSocket_GetRelayInfoByDeviceTypeCompleted;

            // The indicator stays up across the category and type requests: the categories handler
            // hides it and shows it again, and the types handler finally hides it.
            this.uxBusyIndicator.Show();

            // Starts the load chain with categories, because the types handler looks up a category
            // in DeviceCategories when it fills in an existing device.
            this.prvClientSocket.GetDeviceCategoriesAsync(App.Token, null);
            if (device != null)
            {
                this.ViewModel.OriginalDevice = device;
                // This request shows no busy indicator and is not ordered against the category
                // chain; its handler only stores the original relay details.
                this.prvClientSocket.GetRelayDetailsByIdAsync(App.Token, device.ID, null);
            }
        }

        private void PrvClientSocket_GetRelayInfoByDeviceTypeCompleted(object sender, ClientSocket.ClientSocketClass.GetRelayInfoByDeviceTypeCompletedEventArgs e)
        {
            if (e.Error == null)
            { 
                if (e.ReturnedValue == ClientSocket.Result.Success)
                {
                    // Takes the relay count of the first returned entry as the number of relay
                    // indexes for the selected type.
                    this.ViewModel.RelayIndexesCount = e.relayInfoList.FirstOrDefault().RelayCount;
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.ReturnedValue), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Handles the server's answer to an edit sent by Apply. The indicator shown there is
        /// hidden first, so every branch, including the message boxes, runs with the form usable.
        /// </summary>
        private void prvClientSocket_EditDeviceCompleted(object sender, Minolin.CreditManagement.ClientSocket.ClientSocketClass.EditDeviceCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Success)
                {
                    // Setting DialogResult closes a window opened with ShowDialog and reports
                    // success to its caller.
                    this.DialogResult = true;
                }
                else if (e.Result == Minolin.CreditManagement.ClientSocket.Result.CannotChangeDeviceTypeBecauseOfReservedCooperatorRelayDetail)
                {
                    // The server refused because this device's relay indexes are assigned to card
                    // items. The form is left unchanged so the user can cancel or pick the
                    // previous type again.
                    ExMessageBoxWpf.ShowMessageBox(this, "بروزرسانی ناموفق! ایندکس های رله ی این دستگاه به آیتم کارت هایی تخصیص داده شده اند، جهت تغییر نوع رله ابتدا باید ایندکس های مربوطه از آیتم کارت های مورد نظر حذف شوند.", "اخطار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Exclamation);
                }
                else if (e.Result == Minolin.CreditManagement.ClientSocket.Result.CannotChangeRelayType)
                {
                    // A change of relay type needs the indexes entered again. On Yes the relay
                    // dialog reopens with empty lists, and nothing is resent until the user
                    // presses a save button again.
                    var ret = ExMessageBoxWpf.ShowMessageBox(this, "بروزرسانی ناموفق! برای تغییر نوع رله باید اطلاعات ایندکس ها از نو وارد شود، آیا مایلید ادامه دهید؟", "اخطار", Presentation.Controls.MessageBoxFaButtons.YesNo, Presentation.Controls.MessageBoxFaIcon.Exclamation);
                    if (ret == Presentation.Controls.MessageResult.Yes)
                    {
                        // Both lists are cleared so SpecialRelayWindow starts blank, and Apply
                        // blocks a relay save until the dialog returns a new edited list.
                        this.prvOriginalRelayDetailsList = 
                            this.prvEditedRelayDetailsList = null;
                        List<ClientSocket.RelayInfoDataModel> relayInfoList;
                       // This synchronous overload returns the Result directly and fills the out
                       // list, instead of raising the completion event.
                       Result result= this.prvClientSocket.GetRelayInfoByDeviceType(App.Token,this.ViewModel.SelectedDeviceType.ID,out relayInfoList);
                        if (result == Result.Success)
                        {
                            // A null or empty list gives 0 indexes; for example, a type with no
                            // relay info opens the dialog with a count of 0. Value on the next
                            // lines is always set because this line always assigns a number.
                            this.ViewModel.RelayIndexesCount = relayInfoList != null && relayInfoList.Count > 0 ? relayInfoList.First().RelayCount : 0;
                            // 0 is passed when no saved device exists.
                            int deviceId = this.ViewModel.OriginalDevice != null ? this.ViewModel.OriginalDevice.ID : 0;
                            SpecialRelayWindow wnd = new SpecialRelayWindow(deviceId
                                , this.ViewModel.RelayIndexesCount.Value, prvOriginalRelayDetailsList, this.prvEditedRelayDetailsList);
                            // The dialog writes its result back into the edited list through the
                            // out parameter.
                            wnd.ShowDialog(out prvEditedRelayDetailsList);
                        }
                        else
                        {
                            ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                        }
                    }
                }
                else if (e.Result == Minolin.CreditManagement.ClientSocket.Result.DbConncurrency)
                {
                    // Another user changed the device during this edit. On Yes the form is
                    // reloaded from the device copy the server sent with the event.
                    var ret = ExMessageBoxWpf.ShowMessageBox(this, "در حین ویرایش شما، کاربر دیگری تغییراتی را روی دستگاه اعمال نمود. آیا مایلید آخرین تغییرات را دریافت نمایید؟", "", Presentation.Controls.MessageBoxFaButtons.YesNo, Presentation.Controls.MessageBoxFaIcon.Question);
                    if (ret == Presentation.Controls.MessageResult.Yes)
                    {
                        // The nested First calls find the category of the device's type and throw
                        // InvalidOperationException if either is missing from the loaded lists.
                        // Setting the category refilters DeviceTypes, which the next line
                        // searches, so these two lines must stay in this order.
                        this.ViewModel.SelectedDeviceCategory = this.ViewModel.DeviceCategories.First(n => n.ID == this.ViewModel.AllDeviceTypes.First(m=>m.ID == this.ViewModel.OriginalDevice.DeviceType.ID).CategoryID);
                        this.ViewModel.SelectedDeviceType = this.ViewModel.DeviceTypes.First(n => n.ID == this.ViewModel.OriginalDevice.DeviceType.ID);
                        this.ViewModel.DeviceName = e.Device.Name;
                        this.ViewModel.IP = e.Device.IP;
                        this.ViewModel.Port = e.Device.Port;
                        this.ViewModel.IsLocal = e.Device.IsLocalDevice;
                        // OriginalDevice is replaced last, so the server's latest copy is the one
                        // sent as the original device on the next save.
                        this.ViewModel.OriginalDevice = e.Device;
                    }
                }
                else
                {
                    // Any other result code is turned into text by App.GetMessage.
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // The call itself failed; GetMessage(null) supplies the general error text.
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Handles the answer to an add. UserState carries the exit flag that Apply passed, so this
        /// one handler serves both Save and Save-and-exit.
        /// </summary>
        private void prvClientSocket_AddDeviceCompleted(object sender, Minolin.CreditManagement.ClientSocket.ClientSocketClass.AddDeviceCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Success)
                {
                        // The cast holds because AddDeviceAsync is only called from Apply, with
                        // the bool exit flag as the user state.
                        if ((bool)e.UserState)
                        {
                            this.DialogResult = true;
                        }
                        else
                        {
                            // The window stays open: a new view model clears the form, the edited
                            // relay list is dropped, and the load chain restarts to fill
                            // categories and types for the next device.
                            this.ViewModel = new DeviceViewModel();
                            this.DataContext = this.ViewModel;
                            this.prvEditedRelayDetailsList = null;
                            this.uxBusyIndicator.Show();
                            this.prvClientSocket.GetDeviceCategoriesAsync(App.Token, null);
                        }
                    
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Second step of the load chain, started only by a successful categories response.
        /// </summary>
        private void prvClientSocket_GetDeviceTypesCompleted(object sender, Minolin.CreditManagement.ClientSocket.ClientSocketClass.GetDeviceTypesCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Success)
                {
                    // This must be assigned before any category is selected, because the view
                    // model filters DeviceTypes out of this list whenever the category changes.
                    this.ViewModel.AllDeviceTypes = e.DeviceTypes;

                    // Edit mode only. The category is set before the type because DeviceTypes is
                    // filled only once a category is chosen.
                    if (this.ViewModel.OriginalDevice != null)
                    {
                        // First throws if the device's type or its category is not among the
                        // loaded lists.
                        this.ViewModel.SelectedDeviceCategory = this.ViewModel.DeviceCategories.First(n => n.ID == this.ViewModel.AllDeviceTypes.First(m => m.ID == this.ViewModel.OriginalDevice.DeviceType.ID).CategoryID);
                        this.ViewModel.SelectedDeviceType = this.ViewModel.DeviceTypes.First(n => n.ID == this.ViewModel.OriginalDevice.DeviceType.ID);
                        this.ViewModel.DeviceName = this.ViewModel.OriginalDevice.Name;
                        this.ViewModel.IP = this.ViewModel.OriginalDevice.IP;
                        this.ViewModel.Port = this.ViewModel.OriginalDevice.Port;
                        this.ViewModel.IsLocal = this.ViewModel.OriginalDevice.IsLocalDevice;
                    }
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// First step of the load chain. On success it keeps the indicator showing and chains into
        /// the device types request.
        /// </summary>
        private void prvClientSocket_GetDeviceCategoriesCompleted(object sender, Minolin.CreditManagement.ClientSocket.ClientSocketClass.GetDeviceCategoriesCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Success)
                {
                    this.uxBusyIndicator.Show();

                    this.ViewModel.DeviceCategories = e.DeviceCategories;
                    this.prvClientSocket.GetDeviceTypesAsync(App.Token, null, null);
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// The relay index settings returned by SpecialRelayWindow. Null means the relay dialog has
        /// not been completed, which Apply refuses for a relay device. It is passed by ref to
        /// EditDeviceAsync, so the edit call may replace it.
        /// </summary>
        List<ClientSocket.RelayDetailsDataModel> prvEditedRelayDetailsList;
        /// <summary>
        /// The relay details loaded from the server for the device being edited. It stays null in
        /// add mode and is cleared when a relay type change is accepted.
        /// </summary>
        List<ClientSocket.RelayDetailsDataModel> prvOriginalRelayDetailsList;
        /// <summary>
        /// Copies the returned items into a new list owned by the window. The items themselves are
        /// the same objects as in the event.
        /// </summary>
        private void PrvClientSocket_GetRelayDetailsCompleted(object sender, ClientSocket.ClientSocketClass.GetRelayDetailsByIdCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    this.prvOriginalRelayDetailsList = new List<ClientSocket.RelayDetailsDataModel>();
                    foreach (var item in e.RelayDetailsList){
                        this.prvOriginalRelayDetailsList.Add(item);
                    }
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// In add mode a successful save keeps the window open for another device.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            Apply(false);
        }

        /// <summary>
        /// In edit mode this flag is not passed on, and a successful edit closes the window
        /// whichever button was used.
        /// </summary>
        private void uxSaveExitButton_Click(object sender, RoutedEventArgs e)
        {
            Apply(true);
        }

        /// <summary>
        /// Checks run in a fixed order and only the first failing one is reported; nothing is sent
        /// unless every check passes.
        /// </summary>
        private void Apply(bool exit)
        {
            if (this.ViewModel.SelectedDeviceCategory == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا طبقه بندی دستگاه را انتخاب نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            else if (this.ViewModel.SelectedDeviceType == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا نوع دستگاه را انتخاب نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            else if (this.ViewModel.DeviceName == null || this.ViewModel.DeviceName.Trim() == string.Empty)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا نام دستگاه را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            else if (this.ViewModel.IP == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا آی پی دستگاه را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            else if (this.ViewModel.Port == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا شماره پورت را وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            else if (this.ViewModel.Port.HasValue && this.ViewModel.Port.Value.ToString().Length < 4)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا شماره پورت را به طور صحیح وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            else if (this.ViewModel.Port.HasValue && this.ViewModel.Port > 65535)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا شماره پورت را کوچکتر از 65535 وارد نمایید", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            else if (this.ViewModel.SelectedDeviceCategory.Name == "Relay" && this.prvEditedRelayDetailsList == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "لطفا قسمت ویژه رله را تکمیل نمایید.", "هشدار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            else
            {
                // Builds a new Device from the form; only the ID is set on its DeviceType.
                Minolin.CreditManagement.ClientSocket.Device d = new ClientSocket.Device();
                d.DeviceType = new Minolin.CreditManagement.ClientSocket.DeviceType();
                d.DeviceType.ID = this.ViewModel.SelectedDeviceType.ID;
                d.Name = this.ViewModel.DeviceName;
                // Value is safe here because null IP and Port were rejected above.
                d.IP = this.ViewModel.IP.Value;
                d.Port = this.ViewModel.Port.Value;
                d.IsLocalDevice = this.ViewModel.IsLocal;
                if (this.ViewModel.OriginalDevice == null)
                {
                    this.uxBusyIndicator.Show();
                    // The exit flag travels as the user state and comes back in
                    // AddDeviceCompleted.
                    this.prvClientSocket.AddDeviceAsync(App.Token, d, this.prvEditedRelayDetailsList, exit);
                }
                else
                {
                    this.uxBusyIndicator.Show();
                    d.ID = this.ViewModel.OriginalDevice.ID;
                    // Sends the new device, OriginalDevice as loaded, and both relay lists. d and
                    // the edited list go by ref, so the call may change them. The user state is
                    // null because the exit flag plays no part in edits.
                    this.prvClientSocket.EditDeviceAsync(App.Token, ref d, this.ViewModel.OriginalDevice, ref this.prvEditedRelayDetailsList, this.prvOriginalRelayDetailsList, null);
                }
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog and reports cancellation to its caller.
            this.DialogResult = false;
        }

        /// <summary>
        /// Enter on the focused button acts as a click. The click handlers ignore their arguments,
        /// so nulls are passed.
        /// </summary>
        private void uxOKButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                uxOKButton_Click(null, null);
            }
        }

        private void uxSaveExitButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                uxSaveExitButton_Click(null, null);
            }
        }

        private void uxCancelButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape on the Cancel button closes the dialog as cancelled.
            if (e.Key == Key.Escape)
            {
                uxCancelButton_Click(null, null);
            }
        }

        /// <summary>
        /// Opens the relay index dialog for the device type selected now.
        /// </summary>
        private void OpenSpecialRelaySettings_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.SelectedDeviceType==null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, "ابتدا باید نوع رله را انتخاب نمایید.", "اخطار", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Exclamation);
            }
            else
            {
                List<ClientSocket.RelayInfoDataModel> relayInfoList;
                // The count is fetched each time the dialog opens, so it matches the currently
                // selected type.
                Result result = this.prvClientSocket.GetRelayInfoByDeviceType(App.Token, this.ViewModel.SelectedDeviceType.ID, out relayInfoList);
                if (result == Result.Success)
                {
                    this.ViewModel.RelayIndexesCount = relayInfoList != null && relayInfoList.Count > 0 ? relayInfoList.First().RelayCount : 0;
                    int deviceId = this.ViewModel.OriginalDevice != null ? this.ViewModel.OriginalDevice.ID : 0;
                    SpecialRelayWindow wnd = new SpecialRelayWindow( deviceId
                        , this.ViewModel.RelayIndexesCount.Value, prvOriginalRelayDetailsList, this.prvEditedRelayDetailsList);
                    // On return, the edited list is replaced by whatever the dialog hands back
                    // through the out parameter.
                    wnd.ShowDialog(out prvEditedRelayDetailsList);
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(result), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
        }

        /// <summary>
        /// Values are stored by name through DataEntity's GetValue and SetValue, and the
        /// OnPropertyChanged override keeps the filtered type list, IsLocal and the relay flag in
        /// step with the selections.
        /// </summary>
        public class DeviceViewModel : Solmevel.DataEntity
        {
            /// <summary>
            /// A connection separate from the window's, used only for the relay count request made
            /// when a type is selected.
            /// </summary>
            private Minolin.CreditManagement.ClientSocket.ClientSocketClass prvClientSocket = new Minolin.CreditManagement.ClientSocket.ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);

            public DeviceViewModel()
            {
                this.RelayTypeIsSelected = false;

                prvClientSocket.GetRelayInfoByDeviceTypeCompleted += PrvClientSocket_GetRelayInfoByDeviceTypeCompleted;
            }

            /// <summary>
            /// Sets RelayIndexesCount to the first entry's RelayCount, or to 0 when the list is
            /// null or empty.
            /// </summary>
            private void PrvClientSocket_GetRelayInfoByDeviceTypeCompleted(object sender, ClientSocket.ClientSocketClass.GetRelayInfoByDeviceTypeCompletedEventArgs e)
            {
                if (e.Error == null)
                {
                    if (e.ReturnedValue == ClientSocket.Result.Success)
                    {
                        if (e.relayInfoList != null && e.relayInfoList.Count()>0)
                        {
                            this.RelayIndexesCount = e.relayInfoList.FirstOrDefault().RelayCount;

                        }
                        else
                        {
                            this.RelayIndexesCount = 0;
                        }
                    }
                    else
                    {
                        Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.ReturnedValue), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                    }
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", Presentation.Controls.MessageBoxFaButtons.OK, Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }

            /// <summary>
            /// The names compared here must match the strings used in the property setters, or the
            /// dependent updates stop happening.
            /// </summary>
            protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
            {
                if(arg.PropertyName == "SelectedDeviceCategory")
                {
                    if (this.SelectedDeviceCategory != null)
                    {
                        // Keeps only types whose CategoryID equals the chosen category's ID; for
                        // example, category 2 keeps types with CategoryID 2. Where throws
                        // ArgumentNullException if AllDeviceTypes has not been loaded yet.
                        this.DeviceTypes = this.AllDeviceTypes.Where(n => n.CategoryID == this.SelectedDeviceCategory.ID).ToList();
                        // Category ID 3 forces IsLocal off, and IsLocalEnabled reports false for
                        // the same ID.
                        if (this.SelectedDeviceCategory.ID == 3)
                        {
                            this.IsLocal = false;
                        }
                    }
                }

                if (arg.PropertyName == "SelectedDeviceType")
                {
                    // The relay count is requested asynchronously and arrives in the handler
                    // above. RelayTypeIsSelected is set at once, without waiting for that result.
                    if (this.SelectedDeviceType != null && this.SelectedDeviceCategory.Name== "Relay")
                    {
                        prvClientSocket.GetRelayInfoByDeviceTypeAsync(App.Token, this.SelectedDeviceType.ID, null);
                        this.RelayTypeIsSelected = true;
                    }
                    else
                    {
                        this.RelayTypeIsSelected = false;
                    }
                }

                // The base call comes last, so the dependent values are already updated when this
                // change is passed on.
                base.OnPropertyChanged(arg);
            }

            public List<Minolin.CreditManagement.ClientSocket.DeviceCategory> DeviceCategories
            {
                get { return this.GetValue<List<Minolin.CreditManagement.ClientSocket.DeviceCategory>>("DeviceCategories"); }
                set { this.SetValue<List<Minolin.CreditManagement.ClientSocket.DeviceCategory>>("DeviceCategories", value); }
            }

            public Minolin.CreditManagement.ClientSocket.DeviceCategory SelectedDeviceCategory
            {
                get { return this.GetValue<Minolin.CreditManagement.ClientSocket.DeviceCategory>("SelectedDeviceCategory"); }
                set
                {
                    this.SetValue<Minolin.CreditManagement.ClientSocket.DeviceCategory>("SelectedDeviceCategory", value);
                    // IsLocalEnabled has no stored value and is derived from the category, so its
                    // change is announced here on every category assignment.
                    this.OnNotifyPropertyChanged("IsLocalEnabled");
                }
            }

            public List<Minolin.CreditManagement.ClientSocket.DeviceType> DeviceTypes
            {
                get { return this.GetValue<List<Minolin.CreditManagement.ClientSocket.DeviceType>>("DeviceTypes"); }
                set { this.SetValue<List<Minolin.CreditManagement.ClientSocket.DeviceType>>("DeviceTypes", value); }
            }

            /// <summary>
            /// The full list from the server, held as a plain property with no change notification.
            /// DeviceTypes holds the part of it for the chosen category.
            /// </summary>
            public List<Minolin.CreditManagement.ClientSocket.DeviceType> AllDeviceTypes { get; set; }

            public Minolin.CreditManagement.ClientSocket.DeviceType SelectedDeviceType
            {
                get { return this.GetValue<Minolin.CreditManagement.ClientSocket.DeviceType>("SelectedDeviceType"); }
                set { this.SetValue<Minolin.CreditManagement.ClientSocket.DeviceType>("SelectedDeviceType", value); }
            }

            public string DeviceName
            {
                get { return this.GetValue<string>("DeviceName"); }
                set { this.SetValue<string>("DeviceName", value); }
            }

            public Solmevel.IPv4? IP
            {
                get { return this.GetValue<Solmevel.IPv4?>("IP"); }
                set { this.SetValue<Solmevel.IPv4?>("IP", value); }
            }

            public int? Port
            {
                get { return this.GetValue<int?>("Port"); }
                set { this.SetValue<int?>("Port", value); }
            }

            /// <summary>
            /// Save-and-exit is shown only when adding, that is, while OriginalDevice is null.
            /// </summary>
            public System.Windows.Visibility SaveExitButtonVisibility
            {
                get 
                { 
                    return OriginalDevice == null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; 
                }
            }

            /// <summary>
            /// Null means add mode. Apply uses it to choose between add and edit, and the types
            /// handler fills the form from it.
            /// </summary>
            public Minolin.CreditManagement.ClientSocket.Device OriginalDevice { get; set; }

            public bool IsLocal
            {
                get { return this.GetValue<bool>("IsLocal"); }
                set { this.SetValue<bool>("IsLocal", value); }
            }

            /// <summary>
            /// False when no category is selected or the category ID is 3.
            /// </summary>
            public bool IsLocalEnabled
            {
                get { return this.SelectedDeviceCategory != null && this.SelectedDeviceCategory.ID != 3; }
            }

            /// <summary>
            /// True only while a type is selected under the category named "Relay"; the view model
            /// sets it in OnPropertyChanged.
            /// </summary>
            public bool RelayTypeIsSelected
            {
                get { return this.GetValue<bool>("RelayTypeIsSelected"); }
                set
                {
                    this.SetValue<bool>("RelayTypeIsSelected", value);
                }
            }

            /// <summary>
            /// The number of relay indexes for the selected type. It is set by both relay info
            /// handlers and by the synchronous lookups, and passed as Value to SpecialRelayWindow.
            /// </summary>
            public int? RelayIndexesCount
            {
                get { return this.GetValue<int?>("RelayIndexesCount"); }
                set
                {
                    this.SetValue<int?>("RelayIndexesCount", value);
                }
            }
        }
    }
}
