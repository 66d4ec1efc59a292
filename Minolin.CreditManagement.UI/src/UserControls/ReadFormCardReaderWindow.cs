/*
 * A modal dialog that waits for a card to be presented, either on an RF reader attached to a
 * serial port or through a callback service fed by a default reader. It then looks the card up on
 * the server by serial number and closes with DialogResult true and Card set. On load it tries to
 * open the port at 9600 baud. If that fails, it opens the callback host instead, or closes the
 * dialog when no default reader is configured. Port bytes have CR/LF stripped, are queued, and are
 * cut into 14-byte frames. Each frame is parsed on the thread pool and sent back to the UI thread
 * for the lookup. prvRFReaderIsNotConnected records which channel is in use, so closing the window
 * shuts the right one.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Solmevel;
using System.Threading;
using System.IO.Ports;
using Minolin.CreditManagement.ClientSocket;
using System.Collections.Concurrent;
using Solmevel.ServiceModel;
using Solmevel.Presentation;
using Minolin.Presentation.Controls;
namespace Minolin.CreditManagement.UI.UserControls
{
    /// <summary>
    /// Interaction logic for ReadFormCardReaderWindow.xaml
    /// </summary>
    public partial class ReadFormCardReaderWindow : Window
    {
        #region Property
        /// <summary>
        /// At most this many bytes are read per DataReceived call, and it is also the size of each
        /// frame array. Only the first 14 bytes of a frame are filled and parsed.
        /// </summary>
        const int FrameLength=16;
        public Card Card { get; set; }

        ApplicationCallback prvCallBackServer;
        private SerialPort comPort;
        /// <summary>
        /// A scratch buffer reused on every read. Only its first FrameLength bytes are ever
        /// written.
        /// </summary>
        byte[] buff = new byte[1024];
        /// <summary>
        /// Keeps payload bytes across DataReceived events, so a frame split over several reads is
        /// joined before parsing.
        /// </summary>
        private ConcurrentQueue<byte> prvConcurrentQueue = new ConcurrentQueue<byte>();
        public DispatcherTimer prvTimer;
        public CardUserControl prvParentControl;
        public bool? prvShowDisableCard;
        public bool? prvShowAssignCard;
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Subscribed only when a port name is configured. ComPort_DataReceived invokes it from
        /// thread-pool threads.
        /// </summary>
        private EventHandler prvCardDataReceived;
        private bool prvRFReaderIsNotConnected;
        #endregion
        public ReadFormCardReaderWindow(CardUserControl cardcontrol,bool? showdisablecard = null,bool? showassigncard = null)
        {
            this.InitializeComponent();
            this.prvShowAssignCard = showassigncard;
            this.prvShowDisableCard = showdisablecard;
            this.prvParentControl = cardcontrol;
            this.prvCallBackServer = new ApplicationCallback(LocalSetting.Instance.CallBackAddress);
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress,App.BindingOptions);
            this.prvTimer = new DispatcherTimer();
            this.prvTimer.Tick += this.prvTimer_Tick;
            // Four seconds.
            this.prvTimer.Interval = new TimeSpan(0, 0, 4);
            this.prvCallBackServer.OnCardDataReceived += this.prvCallBackServer_OnCardDataReceived;
            this.prvClientSocket.GetCardsCompleted += this.prvClientSocket_GetCardsCompleted;
            if (!string.IsNullOrEmpty(LocalSetting.Instance.RFReaderPort))
            {
                this.comPort = new SerialPort(LocalSetting.Instance.RFReaderPort, 9600);
                this.comPort.DataReceived += this.ComPort_DataReceived;
                this.prvCardDataReceived += OnDataCompleted;
            }
            // Starts true, so closing before the port opens shuts the callback host. Window_Loaded
            // sets it to false only after comPort.Open succeeds.
            this.prvRFReaderIsNotConnected = true;

        }

        /// <summary>
        /// Fires once per Start. It restores the prompt in black after a not-found message and
        /// stops itself.
        /// </summary>
        private void prvTimer_Tick(object sender, EventArgs e)
        {
            this.uxMessageBox.Text = "لطفا کارت را بر روی کارتخوان قرار دهید";
            this.uxMessageBox.Foreground = new SolidColorBrush(new Color() { R = 0, B = 0, G = 0, A = 255 });
            this.prvTimer.Stop();
        }

        /// <summary>
        /// Any exception while closing is swallowed, so closing the window never fails because of
        /// the channel.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
      
            try
            {
                if (prvRFReaderIsNotConnected)
                    this.prvCallBackServer.Close();
                else
                {
                    if (comPort.IsOpen)
                     comPort.Close();
                }

            }
            catch
            { }

        }




        /// <summary>
        /// When no port is configured, comPort is null. The Open call then throws into the inner
        /// catch, which logs the error, shows the message and takes the callback path.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                        comPort.Open();
                    this.prvRFReaderIsNotConnected = false;
                }
                catch(Exception ex)
                {
                    Program.Logger.AddLog("ReaderFormCard-Window_Loaded- Opening ComPort",ex,LoggingLevel.Error);
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا در صورت باز بودن تب میز کار بوفه ابتدا آن را ببندید." , "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    this.prvRFReaderIsNotConnected = true;
                }
                if (this.prvRFReaderIsNotConnected)
                {
                        if (LocalSetting.Instance.DefaultReaderID == null)
                        {
                            ExMessageBoxWpf.ShowMessageBox(this, "کارتخوان RF متصل نمی باشد؛ لطفا از طریق تنظیمات، کارتخوان پیش فرض خود را انتخاب نمایید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                            this.Close();
                            return;
                        }
                        // Reached only when the port did not open and a default reader exists. A
                        // failure here is caught by the outer catch and shown as a host error.
                        this.prvCallBackServer.Open();
                }
            }
            catch
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطا در  Wcf host CallBackServer Open", "خطا");
            }

        }
        private void prvClientSocket_GetCardsCompleted(object sender, ClientSocketClass.GetCardsCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    if (e.Result == Result.Ok)
                    {
                        if (e.Cards != null && e.Cards.Count > 0)
                        {
                            this.Card = e.Cards.First();
                            // Assigning DialogResult closes the dialog. The check stops a later
                            // completion from assigning it again once a result exists.
                            if (!this.DialogResult.HasValue)
                            {
                                this.DialogResult = true;
                            }
                        }
                        else
                        {

                            this.uxMessageBox.Text = "کارت مورد نظر پیدا نشد";
                            // Red text. The timer restores the prompt after four seconds.
                            this.uxMessageBox.Foreground = new SolidColorBrush(new Color() { R = 255, B = 50, G = 50, A = 255 });

                            this.prvTimer.Start();
                        }
                    }
                    else
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);

                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog($"ReadFormCardReaderWindow-prvClientSocket_GetCardsCompleted- {ex}");
            }




        }

        /// <summary>
        /// Callback path: the serial number comes straight from the service, and it uses the same
        /// negated Show filters as the port path. A non-Ok result is shown as a warning and no
        /// lookup is made.
        /// </summary>
        private void prvCallBackServer_OnCardDataReceived(object sender, ApplicationCallback.OnCardDataReceivedEventArgs e)
        {
            try
            {
                if (e.ReturnValue == Result.Ok)
                {
                    this.prvClientSocket.GetCardsAsync(App.Token,status: this.prvShowDisableCard == null ? null : (bool?)!this.prvShowDisableCard, isAssigned: this.prvShowAssignCard == null ? null : (bool?)!this.prvShowAssignCard, serialNumber: e.SerialNumber); ;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,App.GetMessage(e.ReturnValue), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
            }
            catch(Exception ex)
            {
                Program.Logger.AddLog($"ReadFormCardReaderWindow-prvCallBackServer_OnCardDataReceived- {ex}");

            }
            

        }
        
        /// <summary>
        /// Runs on a thread pool thread with the frame passed as the sender. Parsing the 14 ASCII
        /// bytes as a long drops leading zeros, so "00001234567890" becomes "1234567890". Any
        /// non-digit byte makes the parse throw and shows the retry message instead. All UI work
        /// and the lookup are marshalled through Dispatcher.Invoke.
        /// </summary>
        private void OnDataCompleted(object o, EventArgs e)
        {
            var data = o as byte[];

            byte[] bArray;
            bArray = new byte[14];
            Buffer.BlockCopy(data, 0, bArray, 0, 14);
            string serial = Encoding.ASCII.GetString(bArray, 0, 14);
            try
            {
                serial = long.Parse(serial).ToString();
            }
            catch
            {

                this.Dispatcher.Invoke(() =>
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا دوباره تلاش کنید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                });
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                this.prvClientSocket.GetCardsAsync(App.Token,serialNumber: serial, status: this.prvShowDisableCard == null ? null : (bool?)!this.prvShowDisableCard, isAssigned: this.prvShowAssignCard == null ? null : (bool?)!this.prvShowAssignCard);
            });
        }

        private void ComPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Read may return fewer than FrameLength bytes. Only the returned count is
                // scanned.
                int Length = comPort.Read(buff, 0, FrameLength);

                for (int i = 0; i < Length; i++)
                {
                    // Bytes equal to Pair.LF or Pair.CR are dropped, and every other byte is
                    // queued as payload.
                    if (buff[i] != (int)Pair.LF)
                    {
                        if (buff[i] != (int)Pair.CR)
                        {
                            prvConcurrentQueue.Enqueue(buff[i]);
                        }
                    }
                }
                // Cuts as many full 14-byte frames as are queued and leaves the rest for the next
                // event. For example, 20 queued bytes give one frame and 6 bytes stay queued.
                while (prvConcurrentQueue.Count() >= 14)
                {
                    byte by;
                    byte[] bArray = new byte[FrameLength];
                    for (int j = 0; j < 14; j++)
                    {
                        prvConcurrentQueue.TryDequeue(out by);
                        bArray[j] = by;
                    }

                    // bArray is new on each pass, so every work item gets its own frame.
                    ThreadPool.QueueUserWorkItem(n => { prvCardDataReceived(bArray, e); });
                }
            }
            catch(Exception ex)
            {
                Program.Logger.AddLog($"ReadFormCardReaderWindow-ComPort_DataReceived- {ex}");

            }

        }

        /// <summary>
        /// Setting false closes the dialog, and Window_Closed then shuts whichever channel is open.
        /// </summary>
        private void uxCancelRead_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
