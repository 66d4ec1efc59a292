/*
 * Hosts the buffet item search as a tab and checks the buffet license each time the control loads.
 * The constructor creates a ClientSocketClass for the configured server address and passes it,
 * along with the control itself, to the view model that becomes the DataContext. The Loaded
 * handler checks the license with the session token. If the license is missing, another
 * non-success result comes back, or the call throws, it shows a message and closes the tab.
 */
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    public partial class SearchBuffetItemsWindow : UserControl
    {
        ClientSocketClass prvClientSocket;
        SearchBuffetItemsViewModel prvViewModel;
        public SearchBuffetItemsWindow()
        {
            InitializeComponent();

            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            Loaded += SearchBuffetItemsWindow_Loaded;

            prvViewModel = new SearchBuffetItemsViewModel(prvClientSocket, this);
            DataContext = prvViewModel;
        }

        private void SearchBuffetItemsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Result myResult;
            try
            {
                // On Success nothing more happens and the tab stays open. WPF can raise Loaded
                // again when the control re-enters the visual tree, which runs this check again.
                myResult = prvClientSocket.CheckBuffetLicense(App.Token);

                if (myResult == Result.BuffetLicenseNotExist)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "شما مجوز استفاده از بوفه را خریداری نکرده اید.", "آگاهی", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                    TabControlHelper.CloseTab(this);
                    return;
                }
                else if (myResult != Result.Success)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(myResult), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    TabControlHelper.CloseTab(this);
                    return;
                }
            }
            catch (Exception when)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطا در کنترل مجوز استفاده از بوفه رخ داده است.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                Program.Logger.AddLog(string.Format("SearchBuffetItemsWindow_Loaded-CheckBuffetLicense- {0}", when));
                TabControlHelper.CloseTab(this);
                return;
            }
        }
    }
}
