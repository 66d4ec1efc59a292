/*
 * Dialog that assigns a chosen card to a given customer. The constructor creates a socket client
 * and a view model. Picking a card stores it in the view model, and OK sends an asynchronous
 * change-card request. The completion handler then shows a warning or an error, or closes the
 * dialog with success. The busy indicator is shown when the request is sent and hidden when the
 * completion handler runs.
 */
using System.Windows;

using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using Result = Minolin.CreditManagement.ClientSocket.Result;
using Solmevel;
using Solmevel.Presentation.Controls;
using Minolin.CreditManagement.UI.UserControls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for ChangeCardWindow.xaml
    /// </summary>
    public partial class ChangeCardWindow : Window
    {
        public ChangeCardViewModel ViewModel { get; private set; }

       
        /// <summary>
        /// Each window creates its own client, so the completion subscription below sees only
        /// requests sent from this window.
        /// </summary>
        private readonly ClientSocketClass prvClientSocket;
        public ChangeCardWindow(Customer customer)
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            ViewModel = new ChangeCardViewModel();
            ViewModel.OrginalCustomer = customer;
            ViewModel.CustomerName = $"{customer.FirstName} {customer.LastName}";
            // The handler is attached before the window is shown, so it is already in place by the
            // time OK can send a request.
            prvClientSocket.CustomerChangeCardCompleted +=new System.EventHandler<ClientSocketClass.CustomerChangeCardCompletedEventArgs>(prvClientSocket_CustomerChangeCardCompleted);
            DataContext = ViewModel;
        }

        private void prvClientSocket_CustomerChangeCardCompleted(object sender, ClientSocketClass.CustomerChangeCardCompletedEventArgs e)
        {
            // The indicator is hidden first, so it goes away on every outcome: success, rejection
            // or transport error.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    string message = null;
                    // Each rejection reason maps to a warning text. NotExits and any value not
                    // listed leave message null, so they fall through to closing the dialog as
                    // successful.
                    switch (e.ChangeCardResult)
                    {
                        case  ChangeCardResult.NotExits:
                            break;
                        case ChangeCardResult.InActive:
                            message = $" کارت غیر فعال است امکان تخصیص کارت غیر فعال وجود ندارد";
                            break;
                        case ChangeCardResult.ThereIsCredit:
                            // If the selected card or its credit data is null, the amount
                            // interpolates as empty text.
                            message = $"کارت مقدار {ViewModel.Card?.CreditData?.CreditAmount} ریال اعتبار دارد و امکان تخصیص کارتی که موجودی دارد وجود ندارد.";
                            break;
                        case ChangeCardResult.BelongToOtherCustomer:
                            message = $"این کارت  در تخصیص مشتری دیگری است و امکان تخصیص ان به مشتری جدید وجود ندارد.";
                            break;
                        case ChangeCardResult.ThisCustomerHasCard:
                            message = $"مشتری داری کارت است لطفا ابتدا آن را استرداد نمایید";
                            break;
                        case ChangeCardResult.NotFound:
                            message = $" کارت موجود نیست یا حذف شده است";
                            break;
                    }
                    
                    // An empty or null message means the server accepted the change.
                    if(!string.IsNullOrEmpty(message))
                    {
                        ExMessageBoxWpf.Show(message, "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning,
                           GetWindow(this));
                    }
                    else
                    {
                        DialogResult = true;
                    }
                }
                else
                {
                    // Any non-success Result is turned into display text by App.GetMessage.
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error,GetWindow(this));
                }
            }
            else
            {
                // A transport or call error is logged with its exception, and a generic message is
                // shown instead.
                Program.Logger.AddLog("Error in prvClientSocket_CustomerChangeCard", e.Error, LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, GetWindow(this));
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Both a selected card and the original customer are required; otherwise no request is
            // sent and a warning is shown.
            if (ViewModel.CardID.HasValue&&ViewModel.OrginalCustomer!=null)
            {
                uxBusyIndicator.Show();
                // The result arrives later through prvClientSocket_CustomerChangeCardCompleted,
                // not as a return value.
                prvClientSocket.CustomerChangeCardAsync(App.Token,ViewModel.OrginalCustomer.ID,ViewModel.CardID.Value,ViewModel.OrginalCustomer.ID );
            }
            else
            {
                ExMessageBoxWpf.Show("لطفا یک کارت را انتخاب کنید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, GetWindow(this));
            }
            
           
        }

       
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal dialog and reports false to the caller.
            DialogResult = false;
        }

        private void SelectedCardChange(object sender, CardChangeEventArg e)
        {
            // Keeps the view model's Card in step with the selector, so the credit warning can
            // read its amount.
            ViewModel.Card = e.Card;
        }
    }
}
