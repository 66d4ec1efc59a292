/*
 * Runs the card-registration dialog: it loads groups from the server, collects card serials from
 * either a serial-port RF reader or an ApplicationCallback listener, and sends each collected
 * serial to the server as a new card. The start/stop button toggles CardViewModel.End and opens
 * one of the two readers, chosen by whether the port opens. Port bytes are queued without CR and
 * LF, cut into 14-byte frames, parsed on thread-pool threads and added to the list through the
 * Dispatcher. AddCardAsync carries the row itself as user state, so each completion updates its
 * own row.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    public partial class CardWindow : Window
    {
        #region Constants

        /// <summary>
        /// Bytes read per DataReceived call and length of each frame buffer. Only the
        /// first 14 are parsed as the serial.
        /// </summary>
        private const int FrameLength = 16;

        #endregion

        #region Private Fields

        private readonly ClientSocketClass prvClientSocket;
        private ApplicationCallback prvApplicationCallback;
        private readonly CardViewModel prvViewModel;
        /// <summary>
        /// Scratch buffer for one port read; only the first FrameLength bytes are used.
        /// </summary>
        private readonly byte[] buff = new byte[1024];
        private SerialPort comPort = null;
        /// <summary>
        /// Keeps port bytes between DataReceived calls, so a serial split across two reads is still
        /// framed whole.
        /// </summary>
        readonly ConcurrentQueue<byte> prvConcurrentQueue = new ConcurrentQueue<byte>();
        /// <summary>
        /// Raised with the frame array as sender; it has OnDataCompleted as a subscriber only when
        /// a port is configured.
        /// </summary>
        private EventHandler prvCardDataReceived;
        /// <summary>
        /// True means the callback listener is the active reader, false means the serial port is;
        /// it starts true and is reset on each start.
        /// </summary>
        private bool prvRFReaderIsNotConnected;

        #endregion

        #region Ctor

        public CardWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new CardViewModel();
            DataContext = prvViewModel;

            prvClientSocket.GetGroupsCompleted += prvClientSocket_GetGroupsCompleted;
            prvClientSocket.AddCardCompleted += prvClientSocket_AddCardCompleted;
            // With no port configured, comPort stays null and only the callback path can be used.
            if (!string.IsNullOrEmpty(LocalSetting.Instance.RFReaderPort))
            {
                comPort = new SerialPort(LocalSetting.Instance.RFReaderPort, 9600);
                comPort.DataReceived += ComPort_DataReceived;
                prvCardDataReceived += OnDataCompleted;
            }
            prvRFReaderIsNotConnected = true;


            uxBusyIndicator.Show();
            // Groups load asynchronously; the busy indicator is hidden in GetGroupsCompleted.
            prvClientSocket.GetGroupsAsync(App.Token, null);
        }

        #endregion

        #region Overrides

        protected override void OnClosed(EventArgs e)
        {
            // Only a running session has an open reader; prvRFReaderIsNotConnected picks which one
            // to close.
            if (!prvViewModel.End)
            {
                if (prvRFReaderIsNotConnected)
                {
                    prvApplicationCallback.Close();
                }
                else
                {
                    if (comPort.IsOpen)
                    {
                        comPort.Close();
                    }
                }
                prvViewModel.End = true;
            }
            base.OnClosed(e);
        }

        #endregion

        #region Private Methods
        private void prvApplicationCallback_OnCardDataReceived(object sender, ApplicationCallback.OnCardDataReceivedEventArgs e)
        {
            // Serials are compared after Trim, so the same card read twice with different padding
            // is added once; failure codes are shown as a message instead.
            if (e.ReturnValue == Result.Success)
            {
                if (!prvViewModel.SerialNumbers.Any(n => n.SerialNumber.Trim() == e.SerialNumber.Trim()))
                {
                    prvViewModel.SerialNumbers.Add(new CardExtraViewModel { SerialNumber = e.SerialNumber, Description = "در صف ارسال" });
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.ReturnValue), "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }


        }
        /// <summary>
        /// Runs on a thread-pool thread with the frame as o. The 14 ASCII bytes are parsed as a
        /// decimal long and printed back, which drops leading zeros: "00001234567890" becomes
        /// "1234567890". A frame that does not parse is logged and dropped.
        /// </summary>
        private void OnDataCompleted(object o, EventArgs e)
        {
            var readBuffer = o as byte[];
            var result = new byte[14];
            Buffer.BlockCopy(readBuffer, 0, result, 0, 14);

            string slRes = ASCIIEncoding.ASCII.GetString(result, 0, 14);
            string hex_id;

            try
            {
                slRes = long.Parse(slRes).ToString();

                hex_id = long.Parse(slRes).ToString("X");

            }
            catch (Exception ex)
            {
                Program.Logger.AddLog($"CardWindow- OnDataCompleted- {ex}", Solmevel.LoggingLevel.Normal);
                return;
            }
            try
            {
                // The list is bound to the UI, so the duplicate check and add run on the UI
                // thread; this also keeps two frames handled in parallel from both adding the same
                // serial.
                Dispatcher.Invoke(() =>
                {
                    if (!prvViewModel.SerialNumbers.Any(n => n.SerialNumber.Trim() == slRes))
                    {
                        prvViewModel.SerialNumbers.Add(new CardExtraViewModel { SerialNumber = slRes, Description = "در صف ارسال" });
                    }
                });
            }
            catch
            {
            }

        }

        private void ComPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {


            // Reads at most FrameLength bytes per event. For a reader sending 14 digits plus CR
            // and LF, one 16-byte read queues 14 bytes and yields one frame.
            var count = comPort.Read(buff, 0, FrameLength);
            for (int i = 0; i < count; ++i)
            {
                if (buff[i] != 10 && buff[i] != 13)
                {
                    prvConcurrentQueue.Enqueue(buff[i]);
                }
            }
            // A 14-byte frame is taken while at least 14 bytes are queued. Positions after the
            // serial stay zero.
            while (prvConcurrentQueue.Count() >= 14)
            {
                byte b;
                var result = new byte[FrameLength];
                for (int i = 0; i < 14; ++i)
                {
                    prvConcurrentQueue.TryDequeue(out b);
                    result[i] = b;
                }
                // Parsing is moved to the thread pool so it does not hold the port's event thread;
                // result is a fresh array per frame, so a queued frame is never overwritten by the
                // next.
                ThreadPool.QueueUserWorkItem((o) => prvCardDataReceived?.Invoke(result, e));
                
            }
        }

        private void prvClientSocket_AddCardCompleted(object sender, ClientSocketClass.AddCardCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                prvViewModel.CardRegistered = true;
                // UserState is the row passed to AddCardAsync, so the answer lands on its own row;
                // Done keeps it from being sent again even when the server returned a failure
                // code.
                var vm = e.UserState as CardExtraViewModel;
                vm.Done = true;
                if (e.Result == Result.Success)
                {
                    vm.Description = "ثبت شد";
                }
                else
                {
                    vm.Description = App.GetMessage(e.Result);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_AddCard", e.Error, Solmevel.LoggingLevel.Normal);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_GetGroupsCompleted(object sender, ClientSocketClass.GetGroupsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // Only groups whose Target is false are offered.
                    prvViewModel.Groups = e.Groups.Where(n => n.Target == false).ToList();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetGroups", e.Error, Solmevel.LoggingLevel.Normal);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }

        }
        #endregion

        private void uxStartEndButton_Click(object sender, RoutedEventArgs e)
        {
            // At least one reader source must be set: a port or a default reader ID.
            if (string.IsNullOrEmpty(LocalSetting.Instance.RFReaderPort) && !LocalSetting.Instance.DefaultReaderID.HasValue)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا از طریق تنظیمات، کارتخوان پیش فرض یا پورت مربوط به کارتخوان RF را انتخاب نمایید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            else
            {
                // When idle, the port is tried first; if there is no port or it fails to open, the
                // callback listener is used instead.
                if (prvViewModel.End)
                {
                    try
                    {
                        comPort.Open();
                        prvRFReaderIsNotConnected = false;
                    }
                    catch
                    {
                        prvRFReaderIsNotConnected = true;
                    }
                }

                // Without an open port, the callback path needs a default reader ID.
                if (prvRFReaderIsNotConnected && !LocalSetting.Instance.DefaultReaderID.HasValue)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "کارتخوان RF متصل نمی باشد؛ لطفا از طریق تنظیمات، کارتخوان پیش فرض خود را انتخاب نمایید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
                else if (prvViewModel.End)
                {
                    try
                    {
                        if (prvRFReaderIsNotConnected)
                        {
                            // A new listener is built on each start through the callback path.
                            prvApplicationCallback = new ApplicationCallback(LocalSetting.Instance.CallBackAddress);
                            prvApplicationCallback.OnCardDataReceived += prvApplicationCallback_OnCardDataReceived;
                            prvApplicationCallback.Open();
                        }
                        prvViewModel.MessageVisibility = Visibility.Visible;
                        prvViewModel.End = false;
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Error in uxStartEndButton", ex, Solmevel.LoggingLevel.Normal);
                        ExMessageBoxWpf.ShowMessageBox(this, "مشکل در برقراری ارتباط با کارتخوان", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                    }


                }
                else
                {
                    // Stopping: errors while closing are swallowed so End is still reset.
                    prvViewModel.MessageVisibility = Visibility.Collapsed;
                    try
                    {
                        if (prvRFReaderIsNotConnected)
                        {
                            prvApplicationCallback.Close();
                        }
                        else
                        {
                            if (comPort.IsOpen)
                            {
                                comPort.Close();
                            }
                        }
                    }
                    catch
                    {
                    }

                    prvViewModel.End = true;
                }
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SerialNumbers.Count == 0)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "حداقل یک کارت را به کارتخوان نزدیک نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            else
            {
                // Rows already answered are skipped, so pressing OK again sends only new or
                // unanswered cards. All requests are issued at once, and the first completion
                // hides the busy indicator.
                var enumerable = prvViewModel.SerialNumbers.Where(n => !n.Done);
                foreach (var item in enumerable)
                {
                    uxBusyIndicator.Show();
                    // Every card gets the currently selected group, and a null Amount is sent as a
                    // credit of 0.
                    var card = new Card
                    {
                        SerialNumber = item.SerialNumber,
                        Group = prvViewModel.SelectedGroup,
                        Status = true,
                        CreditData = new CardCreditData { CreditAmount = prvViewModel.Amount ?? 0 },
                    };
                    prvClientSocket.AddCardAsync(App.Token, card, item);
                }
            }
        }

        private void uxExitCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Stops the active reader as OnClosed does before the dialog returns false.
            if (!prvViewModel.End)
            {
                if (prvRFReaderIsNotConnected)
                {
                    prvApplicationCallback.Close();
                }
                else
                {
                    if (comPort.IsOpen)
                    {
                        comPort.Close();
                    }
                }
                prvViewModel.End = true;
            }
            DialogResult = false;
        }
    }
}
