/*
 * Dialog for adding a buffet item or editing an existing one. The window takes a shared client
 * socket and an optional item; a non-null item puts the view model into edit mode. When the window
 * loads it runs a synchronous licence check and closes if that check does not succeed. Save checks
 * the form, copies it into a working BuffetItem and sends an add or edit request. The view model's
 * completion handlers close the window, reset the form or report errors. OnClosing removes those
 * handlers from the socket.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Minolin.CreditManagement.ClientSocket;
using Solmevel.Presentation;
using System.ComponentModel.DataAnnotations;
using Solmevel.Presentation.Controls;
using Minolin.Presentation.Controls;
using Solmevel;
using Solmevel.ServiceModel;
using System.ServiceModel;
namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for NewBuffetItemWindow.xaml
    /// </summary>
    public partial class NewBuffetItemWindow : Window
    {
        /// <summary>
        /// Supplied by the caller and shared, so it outlives this window.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private NewBuffetItemViewModel prvViewModel;
        public NewBuffetItemWindow(BuffetItem buffetItem, ClientSocketClass clientSocket)
        {
            InitializeComponent();
            prvClientSocket = clientSocket;
            // The licence check runs once the window has loaded, and any failed check closes the
            // window again.
            this.Loaded += NewBuffetItemWindow_Loaded;
            prvViewModel = new NewBuffetItemViewModel(buffetItem, prvClientSocket, this);
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// Blocking call on the UI thread. A missing licence gives an information message; any
        /// other non-Succeed result or an exception gives an error; all three paths close the
        /// window.
        /// </summary>
        private void NewBuffetItemWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var result = prvClientSocket.CheckBuffetLicense(App.Token);
                if (result == Result.BuffetLicnseMissing)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "شما مجوز استفاده از بوفه را خریداری نکرده اید.",
                        "آگاهی", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    this.Close();
                }
                else if (result != Result.Succeed)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(result),
                        "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    this.Close();
                }
            }
            catch (Exception err)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطا در کنترل مجوز استفاده از بوفه رخ داده است.",
                    "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                Program.Logger.AddLog($"NewBuffetItemWindow_Loaded-CheckBuffetLicense- {err}", LoggingLevel.Inform);
                this.Close();
            }
        }
        /// <summary>
        /// The view model's constructor attached these handlers to the shared socket. Without
        /// removing them, later add or edit replies would still reach this closed window's view
        /// model and try to update or close it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            prvClientSocket.AddBuffetItemCompleted -= prvViewModel.PrvClientSocket_AddBuffetItemCompleted;
            prvClientSocket.EditBuffetItemCompleted -= prvViewModel.PrvClientSocket_EditBuffetItemCompleted;
            base.OnClosing(e);
        }

        /// <summary>
        /// Selects the whole text on focus so typing replaces the existing number instead of adding
        /// to it.
        /// </summary>
        private void TextNumeric_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
            
        }
    }

    /// <summary>
    /// Form state and save flow for the buffet item dialog. It sends add and edit requests through
    /// the shared socket and handles their replies itself.
    /// </summary>
    public class NewBuffetItemViewModel : PresentationEntity
    {
        #region Props
        public int? ID
        {
            get { return this.GetValue<int?>("ID"); }
            set { this.SetValue<int?>("ID", value); }
        }

        public string Name
        {
            get { return this.GetValue<string>("Name"); }
            set { this.SetValue<string>("Name", value); }
        }

        /// <summary>
        /// Save treats 0 as missing; negative values are not checked.
        /// </summary>
        public long Price
        {
            get { return this.GetValue<long>("Price"); }
            set { this.SetValue<long>("Price", value); }
        }

        public bool EditMode
        {
            get { return this.GetValue<bool>("EditMode"); }
            set { this.SetValue<bool>("EditMode", value); }
        }

        /// <summary>
        /// Set to true only by SaveAndExit. After a successful add it chooses between closing the
        /// window and clearing the form for the next entry.
        /// </summary>
        public bool IsSaveAndExit
        {
            get { return this.GetValue<bool>("IsSaveAndExit"); }
            set { this.SetValue<bool>("IsSaveAndExit", value); }
        }

        #endregion
        #region Private Members
        private ClientSocketClass prvClientSocket;
        private NewBuffetItemWindow prvNewBuffetItemWindow;
        /// <summary>
        /// Working item that SaveToObject fills from the form; it is what gets sent, and on edit it
        /// is passed by ref.
        /// </summary>
        private BuffetItem prvBuffetItem;
        private BuffetItem prvOriginalBuffetItem;
        #endregion
        /// <summary>
        /// EditMode is set only when an existing item is passed in. That item is kept as the
        /// original and sent with every edit request; a saved edit or a conflict refreshes it with
        /// the server's values. A null item means add mode with an empty form.
        /// </summary>
        public NewBuffetItemViewModel(BuffetItem buffetItem, ClientSocketClass clientSocket, NewBuffetItemWindow newBuffetItemWindow)
        {
            prvClientSocket = clientSocket;
            prvNewBuffetItemWindow = newBuffetItemWindow;
            prvClientSocket.AddBuffetItemCompleted += PrvClientSocket_AddBuffetItemCompleted;
            prvClientSocket.EditBuffetItemCompleted += PrvClientSocket_EditBuffetItemCompleted;
            // A fresh working item even in edit mode; the form values are copied into it at save
            // time.
            prvBuffetItem = new BuffetItem();
        
            if (buffetItem != null)
            {
                this.LoadObject(buffetItem);
                prvOriginalBuffetItem = buffetItem;

                EditMode = true;
            }
             
            
        }

        #region Private Methods

        /// <summary>
        /// On a conflict, Yes copies the server's latest ID, Name and Price into the form and keeps
        /// the window open for another try. No copies the server's latest Name and Price into the
        /// original item instance, which the caller holds, and then closes.
        /// </summary>
        public void PrvClientSocket_EditBuffetItemCompleted(object sender,
            ClientSocketClass.EditBuffetItemCompletedEventArgs e)
        {
            // A non-null Error is a failed call; otherwise Result decides between success, a
            // conflict and any other error.
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    // Copies the server's name and price into the caller's own instance so the
                    // caller sees the change after the window closes.
                    prvOriginalBuffetItem.Name = e.BuffetItem.Name;
                    prvOriginalBuffetItem.Price = e.BuffetItem.Price;
                    prvNewBuffetItemWindow.Close();
                }
                else
                    if (e.Result == Result.ItemHasBeenEditedByAnotherUser)
                    {
                        if (ExMessageBoxWpf.ShowMessageBox(prvNewBuffetItemWindow,
                                "در حین ویرایش شما، کاربر دیگری تغییراتی را روی آیتم مورد نظر اعمال نموده است. آیا مایلید آخرین تغییرات را دریافت نمایید؟", "",
                                MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
                        {
                            prvOriginalBuffetItem.Name = e.BuffetItem.Name;
                            prvOriginalBuffetItem.Price = e.BuffetItem.Price;
                            this.ID = e.BuffetItem.ID;
                            this.Name = e.BuffetItem.Name;
                            this.Price = e.BuffetItem.Price;
                        }
                        else
                        {
                            prvOriginalBuffetItem.Name = e.BuffetItem.Name;
                            prvOriginalBuffetItem.Price = e.BuffetItem.Price;
                            prvNewBuffetItemWindow.Close();
                        }
                    }
                    else
                    {
                        // Other failures are logged with their result and shown; the window stays
                        // open so the user can try again.
                        Program.Logger.AddLog("Error in PrvClientSocket_EditBuffetItemCompleted " + e.Result, LoggingLevel.Inform);
                        ExMessageBoxWpf.ShowMessageBox(prvNewBuffetItemWindow,
                            App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK,
                            MessageBoxFaIcon.Error);
                    }
            }
            else
            {
                Program.Logger.AddLog("Error in PrvClientSocket_EditBuffetItemCompleted", e.Error, LoggingLevel.Inform);
                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetItemWindow,
                    App.GetMessage(), "خطا", MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Handles the add reply. On success with IsSaveAndExit false, the form is cleared so
        /// another item can be entered.
        /// </summary>
        public void PrvClientSocket_AddBuffetItemCompleted(object sender,
            ClientSocketClass.AddBuffetItemCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Succeed)
                {
                    if (IsSaveAndExit == true)
                        prvNewBuffetItemWindow.Close();
                    else
                    {
                        // Drops the original, starts a new working item and reloads the form from
                        // that blank item.
                        prvOriginalBuffetItem = null;
                        prvBuffetItem = new BuffetItem();
                        this.LoadObject(prvBuffetItem);
                    }
                }else
                {
                    // A non-Succeed result is logged and shown, and the form keeps its values for
                    // another try.
                    Program.Logger.AddLog("Error in PrvClientSocket_AddBuffetItemCompleted " + e.Result, LoggingLevel.Inform);
                    ExMessageBoxWpf.ShowMessageBox(prvNewBuffetItemWindow,
                        App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
                }
                    
            }
            else
            {
                Program.Logger.AddLog("Error in PrvClientSocket_AddBuffetItemCompleted", e.Error, LoggingLevel.Inform);
                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetItemWindow,
                    App.GetMessage(), "خطا", MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Error);
            }
        }


        /// <summary>
        /// Flags the save as final so a successful add closes the window.
        /// </summary>
        private void SaveAndExit()
        {
            IsSaveAndExit = true;
            Save();
        }
        /// <summary>
        /// Checks the name first, then the price; the first failure shows a warning and returns
        /// without sending a request.
        /// </summary>
        private void Save()
        {
            if (string .IsNullOrEmpty( this.Name))
            {

                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetItemWindow, "نام آیتم بوفه نمی تواند بدون مقدار باشد.",
                 "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }

            if (this.Price == 0)
            {
                ExMessageBoxWpf.ShowMessageBox(prvNewBuffetItemWindow, "قیمت آیتم بوفه نمی تواند بدون مقدار باشد.",
                 "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            // Copies the form values into the working item before it is sent.
            this.SaveToObject(prvBuffetItem);
            if (!EditMode)
            {
                prvClientSocket.AddBuffetItemAsync(App.Token, prvBuffetItem);
            }
            else
            {
                // Passed by ref so the call can replace the working item; the original goes with
                // it so the server can compare the two.
                prvClientSocket.EditBuffetItemAsync(App.Token, ref prvBuffetItem, prvOriginalBuffetItem);
            }
        }

        /// <summary>
        /// Closing triggers OnClosing, which detaches the socket handlers.
        /// </summary>
        private void Cancel()
        {
            prvNewBuffetItemWindow.Close();
        }
       
        #endregion
    }
}
