/*
 * Hosts the main desktop shell: a tab manager holding list and workspace controls, plus menu
 * handlers that either open modal windows or add tabs. A client socket created in the constructor
 * drives a one-shot timer loop in which the timer calls UpdateUserCheckInAsync and only the
 * completion event re-arms the timer, so check-ins repeat 20 seconds after each reply. The headers
 * of open tabs are written to LocalSetting on close and replayed on the next start, so the header
 * constants also serve as saved keys. The buffet workspace tab is kept exclusive with the
 * customer, card, charge, transfer and refund tabs, and closing it closes the buffet serial port.
 */
using Solmevel.Presentation;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Each header constant is both the caption shown on the tab and the key saved in
		/// PreviousOpenedTabs and matched in the constructor's switch; editing a value means tabs
		/// saved under the previous text are skipped on the next start.
		/// </summary>
		const string BuffetTabHeader = "میز کار بوفه";
		const string CustomerListControlHeader = "جستجوی مشتری";
		const string ChargeTransactionListControlHeader = "تراکنش های شارژ";
		const string CardListControlHeader = "جستجوی کارت";
		const string TransferTransactionListControlHeader = "تراکنش های انتقال";
		const string RefundTransactionListControlHeader = "تراکنش های استرداد";
		const string AccessTemplateListControlHeader = "قالب های دسترسی";
		const string GroupListControlHeader = "گروه";
		const string LogListControlHeader = "فعالیت های کاربران";
		const string UserListControlHeader = "جستجوی کاربر";
		const string DeviceListControlHeader = "جستجوی دستگاه";
		const string ItemListControlHeader = "جستجوی آیتم";
		const string SearchBuffetItemsWindowHeader = "جستجوی آیتم بوفه";

		/// <summary>
		/// One socket serves this window for check-ins and logout, and it is also handed to
		/// NewBuffetItemWindow.
		/// </summary>
		private ClientSocketClass prvClientSocket;
		public MainWindow()
		{
			InitializeComponent();
			// The socket must exist before the timer below is armed, because the timer callback
			// dereferences it on a thread-pool thread.
			prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
			// Subscribing before the timer starts ensures the first check-in's completion is
			// caught; this handler is the only place that keeps the check-in loop going.
			prvClientSocket.UpdateUserCheckInCompleted += PrvClientSocket_UpdateUserCheckInCompleted;
			// A due time of 2000 ms with an infinite period fires the callback once. For example,
			// the first check-in goes out about 2 s after the window is built, and the next is
			// scheduled only when that one completes. The timer is stored on App so logout can
			// stop it.
			App.CheckingTimer = new Timer(UpdateUserCheckingCallBack, null, 2000, Timeout.Infinite);
			// CurrentUser is read directly, so it must already be set before this window is
			// constructed.
			uxUserFullNameTextBlock.Text = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;
			// Shows the version of the entry assembly, the running executable.
			uxVersionTextBlock.Text = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
			// Hooked before restoring tabs so that removal handling covers restored tabs as well.
			uxTabManager.OnTabItemRemoved += UxTabManager_OnTabItemRemoved;
			// PreviousOpenedTabs is null when OnClosed found no tab list, so in that case no tabs
			// are restored.
			if (LocalSetting.Instance.PreviousOpenedTabs != null)
			{
				// Tabs are re-added in their saved order, each with a new control instance; the
				// buffet exclusion checks made by the menu handlers are not repeated here.
				foreach (string tab in LocalSetting.Instance.PreviousOpenedTabs)
				{
					switch (tab)
					{
						case BuffetTabHeader:
							uxTabManager.AddTab(BuffetTabHeader, new BuffetDesktopWindow(), true);
							break;
						case CustomerListControlHeader:
							uxTabManager.AddTab(CustomerListControlHeader, new CustomerListControl(), true);
							break;
						case ChargeTransactionListControlHeader:
							uxTabManager.AddTab(ChargeTransactionListControlHeader, new ChargeTransactionListControl(), true);
							break;
						case CardListControlHeader:
							uxTabManager.AddTab(CardListControlHeader, new CardListControl(), true);
							break;
						case TransferTransactionListControlHeader:
							uxTabManager.AddTab(TransferTransactionListControlHeader, new TransferTransactionListControl(), true);
							break;
						case RefundTransactionListControlHeader:
							uxTabManager.AddTab(RefundTransactionListControlHeader, new RefundTransactionListControl(), true);
							break;
						case AccessTemplateListControlHeader:
							uxTabManager.AddTab(AccessTemplateListControlHeader, new AccessTemplateListControl(), true);
							break;
						case GroupListControlHeader:
							uxTabManager.AddTab(GroupListControlHeader, new GroupListControl(), true);
							break;
						case LogListControlHeader:
							uxTabManager.AddTab(LogListControlHeader, new LogListControl(), true);
							break;
						case UserListControlHeader:
							uxTabManager.AddTab(UserListControlHeader, new UserListControl(), true);
							break;
						case DeviceListControlHeader:
							uxTabManager.AddTab(DeviceListControlHeader, new DeviceListControl(), true);
							break;
						case ItemListControlHeader:
							uxTabManager.AddTab(ItemListControlHeader, new ItemListControl(), true);
							break;
						case SearchBuffetItemsWindowHeader:
							uxTabManager.AddTab(SearchBuffetItemsWindowHeader, new SearchBuffetItemsWindow(), true);
							break;
						// Headers that match no constant are ignored.
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Saves the open tab headers so the constructor can restore them; this runs after
		/// OnClosing has already sent the logout.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// Unlike the menu handlers, this call site allows for a null tab list.
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs != null)
			{
				// A fresh array sized to the current count replaces the old one, so tabs closed
				// during the session drop out of the saved list; with zero open tabs an empty
				// array is saved.
				LocalSetting.Instance.PreviousOpenedTabs = new string[openTabs.Count];
				for (int i = 0; i < openTabs.Count; i++)
				{
					LocalSetting.Instance.PreviousOpenedTabs[i] = openTabs[i];
				}
			}
			else
			{
				LocalSetting.Instance.PreviousOpenedTabs = null;
			}
			// Reached on every close path, including the logout menu item and the window's own
			// close button.
			LocalSetting.Instance.SaveData();
			base.OnClosed(e);
		}

		/// <summary>
		/// Only the buffet tab gets cleanup on removal: the static ComPort exposed by
		/// BuffetDesktopWindow is closed if it exists and is open.
		/// </summary>
		private void UxTabManager_OnTabItemRemoved(TabManager sender, TabRemovedEventArgs args)
		{
			if (args.TabHeaderName == BuffetTabHeader)
			{
				if (BuffetDesktopWindow.ComPort != null)
				{
					if (BuffetDesktopWindow.ComPort.IsOpen)
					{
						try
						{
							// Any exception from Close is discarded, so a failing port does not
							// interrupt tab removal.
							BuffetDesktopWindow.ComPort.Close();
						}
						catch
						{

						}
					}
				}
			}
		}

		/// <summary>
		/// Re-arms the one-shot timer for a single tick 20000 ms later; if a check-in never raises
		/// this event, no further check-ins are sent.
		/// </summary>
		private void PrvClientSocket_UpdateUserCheckInCompleted(object sender, ClientSocketClass.UpdateUserCheckInCompletedEventArgs e)
		{
			App.CheckingTimer.Change(20000, Timeout.Infinite);
		}

		private void UpdateUserCheckingCallBack(object state)
		{
			// Runs on a thread-pool timer thread rather than the UI thread, and App.Token is read
			// fresh on each tick.
			prvClientSocket.UpdateUserCheckInAsync(App.Token, null);
		}

		private void uxItemMenuItem_Click(object sender, RoutedEventArgs e)
		{
			// ShowDialog blocks this handler until the modal window closes; the same pattern
			// applies to every dialog handler below.
			var wnd = new ItemWindow(null);
			wnd.ShowDialog();
		}

		private void uxDeviceMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new DeviceWindow(null);
			wnd.ShowDialog();
		}

		private void uxAccessTemplateMenuItem_Click(object sender, RoutedEventArgs e)
		{
			uxTabManager.AddTab(AccessTemplateListControlHeader, new AccessTemplateListControl(), true);
		}

		private void uxUserMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new UserWindow(null);
			wnd.ShowDialog();
		}

		/// <summary>
		/// Refuses and shows an error box while the buffet workspace tab is open; otherwise it adds
		/// the card list tab. The same guard is repeated in each handler below that shows it, while
		/// handlers without it open regardless of the buffet tab.
		/// </summary>
		private void uxCardSearchMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			// Matching is by exact header text, so it depends on the tab manager reporting
			// BuffetTabHeader unchanged.
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
				uxTabManager.AddTab(CardListControlHeader, new CardListControl(), true);
		}

		private void uxGroupMenuItem_Click(object sender, RoutedEventArgs e)
		{
			uxTabManager.AddTab(GroupListControlHeader, new GroupListControl(), true);
		}

		/// <summary>
		/// Opening the customer editor is blocked while the buffet tab is open, just as the buffet
		/// workspace refuses to open while the customer list tab is open.
		/// </summary>
		private void uxCustomerMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				var wnd = new CustomerWindow(null);
				wnd.ShowDialog();
			}
		}

		private void uxRefundMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				var wnd = new RefundTransactionWindow();
				wnd.ShowDialog();
			}
		}

		/// <summary>
		/// Guarded in the same way as the charge, transfer and refund dialogs.
		/// </summary>
		private void uxValidityTimeExtensionMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				var wnd = new ValidityTimeExtensionWindow();
				wnd.ShowDialog();
			}
		}

		private void uxChargeMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				var wnd = new ChargeTransactionWindow();
				wnd.ShowDialog();
			}
		}

		/// <summary>
		/// No buffet guard, so the log tab opens even while the buffet workspace is open.
		/// </summary>
		private void uxUserOperationsView_Click(object sender, RoutedEventArgs e)
		{
			uxTabManager.AddTab(LogListControlHeader, new LogListControl(), true);
		}

		private void uxRefundTransactionMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
				uxTabManager.AddTab(RefundTransactionListControlHeader, new RefundTransactionListControl(), true);
		}

		private void uxTransferTransactionMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
				uxTabManager.AddTab(TransferTransactionListControlHeader, new TransferTransactionListControl(), true);
		}

		private void uxChargeTransferMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
				uxTabManager.AddTab(ChargeTransactionListControlHeader, new ChargeTransactionListControl(), true);
		}

		/// <summary>
		/// The user, device and item list tabs are not guarded against the buffet tab.
		/// </summary>
		private void uxUserListMenuItem_Click(object sender, RoutedEventArgs e)
		{
			uxTabManager.AddTab(UserListControlHeader, new UserListControl(), true);
		}

		private void uxDeviceListMenuItem_Click(object sender, RoutedEventArgs e)
		{
			uxTabManager.AddTab(DeviceListControlHeader, new DeviceListControl(), true);
		}

		private void uxItemListMenuItem_Click(object sender, RoutedEventArgs e)
		{
			uxTabManager.AddTab(ItemListControlHeader, new ItemListControl(), true);
		}

		private void uxCustomerListMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
				uxTabManager.AddTab(CustomerListControlHeader, new CustomerListControl(), true);
		}

		private void uxGeneralSettingsMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new GeneralSettingsWindow();
			wnd.ShowDialog();
		}

		private void uxTransferMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				var wnd = new TransferTransactionWindow();
				wnd.ShowDialog();
			}
		}

		private void uxUserDenotativeReportMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new UserTransactionDenotativeReportWindow(null);
			wnd.ShowDialog();
		}

		private void uxCardDenotativeReportMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				var wnd = new CardTransactionDenotativeReportWindow();
				wnd.ShowDialog();
			}
		}

		/// <summary>
		/// The aggregate report windows are opened without the buffet guard.
		/// </summary>
		private void uxUserGroupReportMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new UserTransactionAggregateReportWindow();
			wnd.ShowDialog();
		}

		private void uxCardGroupReportMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new CardTransactionAggregateReportWindow();
			wnd.ShowDialog();
		}

		private void uxCardMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				var wnd = new CardWindow();
				wnd.ShowDialog();
			}
		}

		private void uxGroupDiscountMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new GroupDiscountWindow();
			wnd.ShowDialog();
		}

		/// <summary>
		/// On Yes, the handler stops the check-in timer first so no tick fires during logout, sends
		/// an asynchronous logout, then closes; Close in turn triggers OnClosing, which sends a
		/// synchronous logout, and OnClosed, which saves the tabs.
		/// </summary>
		private void uxLogoutMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if (ExMessageBoxWpf.Show("آیا جهت خروج اطمینان دارید؟", "تاییدیه",
						MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, Window.GetWindow(this)) == MessageResult.Yes)
			{
				// Change(Infinite, Infinite) disables the timer without disposing it; a check-in
				// completion arriving after this would re-arm it through
				// PrvClientSocket_UpdateUserCheckInCompleted.
				App.CheckingTimer.Change(Timeout.Infinite, Timeout.Infinite);
				prvClientSocket.LogoutAsync(App.Token, null);
				Close();
			}
		}

		private void uxChangePasswordMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new UserChangePasswordWindow();
			wnd.ShowDialog();
		}

		private void uxAboutUsMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new AboutUsWindow();
			wnd.ShowDialog();
		}

		private void uxRevokeTransactionItem_Click(object sender, RoutedEventArgs e)
		{
			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == BuffetTabHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب میز کار بوفه را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				var wnd = new RevokeTransactionItemWindow();
				wnd.ShowDialog();
			}
		}

		private void uxItemDenotativeReportMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new ItemTransactionDenotativeReportWindow();
			wnd.ShowDialog();
		}

		private void uxItemGroupReportMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new ItemTransactionAggregateReportWindow();
			wnd.ShowDialog();
		}

		/// <summary>
		/// Runs on every close, before OnClosed, and sends a blocking logout with the current
		/// token, so closing with the window button also logs out; after the logout menu item, the
		/// server receives both the asynchronous and this synchronous logout.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			prvClientSocket.Logout(App.Token);
		}

		private void uxDisplayIncompleteTraffic_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new DisplayIncompleteTrafficWindow();
			wnd.ShowDialog();
		}

		private void uxBuffetMenuItem_Click(object sender, RoutedEventArgs e)
		{
			// Unlike the other dialogs, this one receives the window's own socket.
			var wnd = new NewBuffetItemWindow(null, prvClientSocket);
			wnd.ShowDialog();
		}

		private void uxBuffetListMenuItem_Click(object sender, RoutedEventArgs e)
		{
			uxTabManager.AddTab(SearchBuffetItemsWindowHeader, new SearchBuffetItemsWindow(), true);
		}

		/// <summary>
		/// This is the mirror of the buffet guard: five tabs are checked in a fixed order and only
		/// the first open one is reported. For example, with both the card list and refund tabs
		/// open, the message names the card list tab; the buffet tab is added only when none of the
		/// five is open.
		/// </summary>
		private void uxBuffetWorkspace_Click(object sender, RoutedEventArgs e)
		{

			var openTabs = uxTabManager.GetTabHeaderString();
			if (openTabs.Any(n => n == CustomerListControlHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب جستجوی مشتری را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else if (openTabs.Any(n => n == ChargeTransactionListControlHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب تراکنش های شارژ را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else if (openTabs.Any(n => n == CardListControlHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب جستجوی کارت را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else if (openTabs.Any(n => n == TransferTransactionListControlHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب تراکنش های انتقال را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else if (openTabs.Any(n => n == RefundTransactionListControlHeader))
			{
				ExMessageBoxWpf.ShowMessageBox(this, "لطفا ابتدا تب تراکنش های استرداد را ببندید.", "اخطار",
			MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
				uxTabManager.AddTab(BuffetTabHeader, new BuffetDesktopWindow(), true);
		}

		/// <summary>
		/// The detailed report windows open without the buffet guard.
		/// </summary>
		private void uxItemDenotativeDetailedReportMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new ItemTransactionDetailedDenotativeReportWindow();
			wnd.ShowDialog();
		}

		private void uxCardDetailedDenotativeReportMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var wnd = new CardTransactionDetailedDenotativeReportWindow();
			wnd.ShowDialog();
		}
	}
}
