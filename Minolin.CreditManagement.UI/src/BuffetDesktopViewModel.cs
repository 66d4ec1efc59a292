/*
 * Drives the buffet desk screen: it loads the purchase transaction list from the client socket
 * asynchronously, newest first, and turns a card swipe on the RF reader's serial port into a card
 * lookup followed by a modal new-purchase window. Serial bytes flow from ComPort_DataReceived
 * through a byte queue into OnDataCompleted, which starts GetCardsAsync, and
 * prvClientSocket_GetCardsCompleted then shows the window. The port is held in a static on
 * BuffetDesktopWindow. It is closed as soon as a frame is complete and reopened only after the
 * lookup and its window finish, so swipes are not read in the meantime. Edit and Delete work on
 * the selected row with synchronous socket calls.
 */
using Solmevel;
using Solmevel.Localization;
using Solmevel.Presentation;
using Solmevel.Presentation.Commands;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows;
using Application = System.Windows.Application;

namespace Minolin.CreditManagement.UI
{
    public class BuffetDesktopViewModel : PresentationEntity
    {
        /// <summary>
        /// Number of bytes asked for on each serial read and copied out as one frame; the serial
        /// number itself is the first 14 of these bytes.
        /// </summary>
        const int FrameLength = 16;
        private ClientSocketClass prvClientSocket;
        BuffetDesktopWindow prvBuffetDesktopWindow;
        /// <summary>
        /// Holds the last complete frame, which is handed to OnDataCompleted as the sender.
        /// </summary>
        byte[] buffer = new byte[1024];
        /// <summary>
        /// Scratch area for each raw serial read.
        /// </summary>
        byte[] buff = new byte[1024];
        /// <summary>
        /// Called with the frame once enough bytes have arrived; OnDataCompleted is attached only
        /// when a reader port is configured.
        /// </summary>
        private EventHandler prvCardDataReceived;
        /// <summary>
        /// Collects reader bytes across several DataReceived events, since one read may return only
        /// part of a frame.
        /// </summary>
        private ConcurrentQueue<byte> prvConcurrentQueue = new ConcurrentQueue<byte>();
        #region Constructor
        public BuffetDesktopViewModel(ClientSocketClass clientSocket, BuffetDesktopWindow buffetDesktopWindow)
        {
            prvClientSocket = clientSocket;
            prvBuffetDesktopWindow = buffetDesktopWindow;
            BuffetPurchaseTransactionItems = new ObservableCollection<BuffetPurchaseTransactionViewModel>();
            // Both completion handlers are attached before any async call is made, so the initial
            // list request below has a handler waiting.
            prvClientSocket.GetCardsCompleted += prvClientSocket_GetCardsCompleted;
            prvClientSocket.GetBuffetPurchaseTransactionsCompleted += new EventHandler<ClientSocketClass.GetBuffetPurchaseTransactionsCompletedEventArgs>(PrvClientSocket_GetBuffetPurchaseTransactionsCompleted);
            if (!string.IsNullOrEmpty(LocalSetting.Instance.RFReaderPort))
            {
                // SerialPort(portName, baudRate) opens the configured port at 9600 baud; the
                // static ComPort is replaced, along with whatever port an earlier instance stored
                // there.
                BuffetDesktopWindow.ComPort = new SerialPort(LocalSetting.Instance.RFReaderPort, 9600);
                BuffetDesktopWindow.ComPort.DataReceived += ComPort_DataReceived;
                prvCardDataReceived += OnDataCompleted;
            }
            else if (LocalSetting.Instance.DefaultReaderID == null)
            {
                // Reached only when no reader port is set and DefaultReaderID is null; with a
                // DefaultReaderID but no port, neither a serial port nor a message is set up.
                ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, "لطفا از طریق تنظیمات، پورت مربوط به کارتخوان RF را انتخاب نمایید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            // ComPort may be left over from an earlier instance, so it is opened only if it is not
            // already open.
            if (BuffetDesktopWindow.ComPort != null)
            {
                if (!BuffetDesktopWindow.ComPort.IsOpen)
                {
                    try
                    {
                        BuffetDesktopWindow.ComPort.Open();
                    }
                    catch (Exception ex)
                    {
                        // A failed open is only logged; the list still loads and Edit and Delete
                        // still work, but no swipes are read.
                        Program.Logger.AddLog($"BuffetDesktopWindow-BuffetDesktopViewModel-Const.-Opening CardReaderComPort {ex}");
                    }
                }
            }
            // Initial load of the list; the result arrives in
            // PrvClientSocket_GetBuffetPurchaseTransactionsCompleted.
            prvClientSocket.GetBuffetPurchaseTransactionsAsync(App.Token);
        }
        #endregion
        #region EventHandler

        /// <summary>
        /// Replaces the list with the server's transactions, newest PurchaseDateTime first, each
        /// wrapped in a BuffetPurchaseTransactionViewModel. A transport error (e.Error set) shows a
        /// connection-error box, a non-successful result shows the text App.GetMessage gives for
        /// that code, and any exception is logged instead of thrown. This also runs after each card
        /// lookup, because prvClientSocket_GetCardsCompleted requests the list again.
        /// </summary>
        private void PrvClientSocket_GetBuffetPurchaseTransactionsCompleted(object sender, ClientSocketClass.GetBuffetPurchaseTransactionsCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    if (e.Result == Result.Successful)
                    {
                        // Clearing first keeps rows from an earlier load from piling up when the
                        // list is fetched again after a purchase.
                        BuffetPurchaseTransactionItems.Clear();
                        List<Minolin.CreditManagement.ClientSocket.BuffetPurchaseFactor> buffetPurchaseFactors = e.PurchaseTransactionList.OrderByDescending(n => n.PurchaseDateTime).ToList();
                        if (buffetPurchaseFactors != null)
                        {
                            BuffetPurchaseTransactionItems.AddRange(buffetPurchaseFactors.Select(n => new BuffetPurchaseTransactionViewModel(n)));
                        }
                    }
                    else
                        ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog($"BuffetDesktopWindow-prvClientSocketGetBuffetPurchaseTransactionsCompleted- {ex}");
            }
        }
        private void prvApplicationCallback_OnCardDataReceived(object sender, Minolin.CreditManagement.ClientSocket.ApplicationCallback.OnCardDataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the lookup started by OnDataCompleted. When it succeeds with at least one card,
        /// the first becomes Card and a new-purchase window with no existing transaction is shown
        /// modally. Dispatcher.Invoke waits until that window closes, so the port reopen and list
        /// refresh below happen only after it is dismissed. They run on every path, including
        /// errors and an empty card list.
        /// </summary>
        void prvClientSocket_GetCardsCompleted(object sender, ClientSocketClass.GetCardsCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    if (e.Result == Result.Successful)
                    {
                        if (e.Cards != null && e.Cards.Count > 0)
                        {
                            Card = e.Cards.First();
                            // The socket event may arrive off the UI thread, and WPF windows must
                            // be created on the dispatcher's thread.
                            prvBuffetDesktopWindow.Dispatcher.Invoke(() =>
                            {
                                NewBuffetPurchaseWindow buffetPurchaseTransactionDetailsWindow = new NewBuffetPurchaseWindow(null, prvClientSocket, Card);
                                buffetPurchaseTransactionDetailsWindow.ShowDialog();
                            });
                        }
                    }
                    else
                        ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                // Undoes the close done in ComPort_DataReceived so the next swipe can be read.
                if (BuffetDesktopWindow.ComPort != null)
                {
                    if (!BuffetDesktopWindow.ComPort.IsOpen)
                    {
                        try
                        {
                            BuffetDesktopWindow.ComPort.Open();                            
                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog($"BuffetDesktopWindow-prvClientSocket_GetCardsCompleted-Opening CardReaderComPort {ex}");
                        }
                    }
                }              
                // Refreshes the list so a purchase made in the window just closed shows up.
                prvClientSocket.GetBuffetPurchaseTransactionsAsync(App.Token);
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog($"BuffetDesktopWindow-prvClientSocket_GetCardsCompleted- {ex}");
            }
        }


        /// <summary>
        /// Receives the frame buffer as o. The first 14 bytes are read as ASCII digits and passed
        /// through long.Parse so leading zeros drop out: for example, the text 00000012345678
        /// becomes 12345678, which is the serial number sent to GetCardsAsync.
        /// </summary>
        private void OnDataCompleted(object o, EventArgs e)
        {
                byte[] CardData = o as byte[];

                byte[] result = new byte[14];
                Buffer.BlockCopy(CardData, 0, result, 0, 14);
                
                string serialNumber = Encoding.ASCII.GetString(result, 0, 14);
                try
                {
                    serialNumber = long.Parse(serialNumber).ToString();
                }
                catch
                {
                    // The port is still closed from ComPort_DataReceived, so on text that is not a
                    // number this reopen lets the reader work again and the lookup is skipped.
                    BuffetDesktopWindow.ComPort.Open();
                    return;
                }
                prvClientSocket.GetCardsAsync(token: App.Token, serialNumber: serialNumber);
        }

        /// <summary>
        /// Runs on the serial port's event thread. Up to FrameLength bytes are read, carriage
        /// return (0x0D) and line feed (0x0A) are dropped, and the rest are queued. Example: 14
        /// digits followed by CR LF give 16 bytes, of which 14 are queued; 14 divides by 14, so the
        /// frame is taken. If the bytes instead arrive as 10 and then 6, 10 digits are queued after
        /// the first event and the second adds 4 more, completing the frame.
        /// </summary>
        private void ComPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                var availableBytes = BuffetDesktopWindow.ComPort.Read(buff, 0, FrameLength);
                for (int i = 0; i < availableBytes; i++)
                {
                    if (buff[i] != 0x0A && buff[i] != 0x0D)
                    {
                        prvConcurrentQueue.Enqueue(buff[i]);
                    }
                }
                if (prvConcurrentQueue.Count() % 14 == 0)
                {
                    byte item;
                    byte[] bytes = new byte[FrameLength];
                    // Sixteen slots are filled. When only 14 bytes are queued, TryDequeue fails
                    // for the last two and leaves item at 0, so the frame ends in two zero bytes;
                    // OnDataCompleted reads only the first 14.
                    for (int i = 0; i < FrameLength; i++)
                    {
                        prvConcurrentQueue.TryDequeue(out item);
                        bytes[i] = item;
                    }
                    Buffer.BlockCopy(bytes, 0, buffer, 0, FrameLength);
                    try
                    {
                        // Closing the port stops further DataReceived events while the card is
                        // looked up and the purchase window is open;
                        // prvClientSocket_GetCardsCompleted or OnDataCompleted reopens it.
                        if (BuffetDesktopWindow.ComPort.IsOpen)
                        {
                            BuffetDesktopWindow.ComPort.Close();
                        }
                        // A fresh queue drops any bytes that arrived beyond the frame.
                        prvConcurrentQueue = new ConcurrentQueue<byte>();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog($"BuffetDesktopWindow-ComPort_DataReceived- {ex}");
                    }
                    // Invoked synchronously on this serial thread with the frame as sender; the
                    // lookup it starts is asynchronous.
                    prvCardDataReceived(buffer, e);
                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog($"BuffetDesktopWindow-ComPort_DataReceived- {ex}");
            }
        }
        #endregion

        /// <summary>
        /// Opens the purchase window for the selected transaction, passing its stored data model
        /// and the card found by the row's serial number through a synchronous GetCards call.
        /// Without a selection, a warning is shown and nothing is fetched.
        /// </summary>
        private void Edit()
        {
            if (SelectedPurchaseTransactionItem == null)
            {
                ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, "لطفا یک تراکنش خرید را انتخاب نمایید.", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Exclamation);
                return;
            }
            var res = prvClientSocket.GetCards(App.Token, null, SelectedPurchaseTransactionItem.SerialNumber, null, null, null, out List<Card> cards);
            if (cards != null && cards.Count > 0)
            {
                var aCard = cards.First();
                NewBuffetPurchaseWindow buffetPurchaseTransactionDetailsWindow = new NewBuffetPurchaseWindow(SelectedPurchaseTransactionItem.BuffetPurchaseTransactionDataModel, prvClientSocket, aCard);
                buffetPurchaseTransactionDetailsWindow.ShowDialog();
                return;
            }
            // Reached only when no card came back. The result code picks the message.
            ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, App.GetMessage(res), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
        }

        /// <summary>
        /// Deletes the selected transaction on the server after a Yes/No confirmation. On success,
        /// the matching row is removed locally without reloading the list;
        /// PurchaseTransactionHasRelatedRecord shows an error instead.
        /// </summary>
        private void Delete()
        {
            if (SelectedPurchaseTransactionItem == null)
            {
                ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, "لطفا یک تراکنش خرید را انتخاب نمایید.", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Exclamation);
                return;
            }
            var msgBox = ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, "آیا از حذف تراکنش مورد نظر اطمینان دارد؟", "اخطار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Exclamation);
            if (msgBox == MessageResult.Yes)
            {
                int purchaseTransactionToDeleteID = SelectedPurchaseTransactionItem.ID.Value;
                Minolin.CreditManagement.ClientSocket.Result Res = prvClientSocket.DeletePurchaseTransaction(App.Token, purchaseTransactionToDeleteID);
                if (Res == Minolin.CreditManagement.ClientSocket.Result.Successful)
                {
                    // The row is matched by the ID read before the call rather than by the
                    // selection object.
                    BuffetPurchaseTransactionItems.Remove(BuffetPurchaseTransactionItems.Where(n => n.ID == purchaseTransactionToDeleteID).FirstOrDefault());
                }
                else if (Res == Minolin.CreditManagement.ClientSocket.Result.PurchaseTransactionHasRelatedRecord)
                    ExMessageBoxWpf.ShowMessageBox(prvBuffetDesktopWindow, "امکان حذف تراکنش وجود ندارد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        #region Properties

        /// <summary>
        /// The row that Edit and Delete act on; null means no row is selected.
        /// </summary>
        public BuffetPurchaseTransactionViewModel SelectedPurchaseTransactionItem
        {
            get { return GetValue<BuffetPurchaseTransactionViewModel>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Refilled by the transactions completion handler and trimmed by Delete.
        /// </summary>
        public ObservableCollection<BuffetPurchaseTransactionViewModel> BuffetPurchaseTransactionItems
        {
            get { return GetValue<ObservableCollection<BuffetPurchaseTransactionViewModel>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The first card from the latest successful async lookup; it is passed to the new-purchase
        /// window.
        /// </summary>
        public Minolin.CreditManagement.ClientSocket.Card Card
        {
            get { return GetValue<Minolin.CreditManagement.ClientSocket.Card>(); }
            set { SetValue(value); }
        }

        #endregion
    }
}
