/*
 * Holds process-wide static state: binding options shared by every socket client, the session
 * token and the current operator. The static constructor runs once, before any static member is
 * first used. It sets the culture, the message box's button texts, the flow direction and the
 * window icon, so later windows find them already configured.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {

        public static readonly Solmevel.ServiceModel.BindingOptionsClass BindingOptions;
        /// <summary>
        /// Token, CurrentOperator and Groups are plain mutable statics with no locking. The shown
        /// windows pass Token to every service call and read CurrentOperator directly.
        /// </summary>
        public static byte[] Token;

        public static Operator CurrentOperator;
        public static ObservableCollection<Group> Groups;
        static App()
        {
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            // Most limits are raised to int.MaxValue so large responses are not rejected.
            // MaxArrayLength is the exception, capped at 480000, and a send may take up to one
            // hour.
            BindingOptions = new Solmevel.ServiceModel.BindingOptionsClass
            {
                MaxBufferPoolSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas
                {
                    MaxStringContentLength = int.MaxValue,
                    MaxArrayLength = 480000,
                    MaxBytesPerRead = int.MaxValue,
                    MaxNameTableCharCount = int.MaxValue
                },
                MaxItemsInObjectGraph = int.MaxValue,
                SendTimeout = TimeSpan.FromHours(1)
            };

            ExMessageBoxWpf.Yes = Resource.Properties.Resources.Yes;
            ExMessageBoxWpf.OK = Resource.Properties.Resources.OK;
            ExMessageBoxWpf.No = Resource.Properties.Resources.No;
            ExMessageBoxWpf.Cancel = Resource.Properties.Resources.CancelText;
            ExMessageBoxWpf.Retry = Resource.Properties.Resources.Retry;
            ExMessageBoxWpf.Abort = Resource.Properties.Resources.Abort;
            ExMessageBoxWpf.Ignore = Resource.Properties.Resources.Ignore;
           
            // Enum.Parse throws if the resource string is not a FlowDirection name. An exception
            // here surfaces as a TypeInitializationException on the first use of App.
            FlowDirection = (FlowDirection)Enum.Parse(typeof(FlowDirection), Resource.Properties.Resources.Direction);
            ExMessageBoxWpf.FlowDirection = FlowDirection;
            var resources = new System.Resources.ResourceManager("Minolin.DeviceConsole.UI.g",System.Reflection.Assembly.GetExecutingAssembly());
            using (var stream = resources.GetStream(@"icon/deviceconsole.ico"))
            {
                ExMessageBoxWpf.IconWindow = new System.Drawing.Bitmap(stream);
            }
            

        }
        public static FlowDirection FlowDirection { get; private set; }
        /// <summary>
        /// Computed on every read from ApplicationSettings. ShamsiDateVisibility is its exact
        /// complement, so one of the two is always Visible and the other Collapsed.
        /// </summary>
        public static Visibility GregorianVisibility
        {
            get
            {
                return ApplicationSettings.Instance.IsGregorian ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public static Visibility ShamsiDateVisibility
        {
            get
            {
                return ApplicationSettings.Instance.IsGregorian ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public static string UserName { get; set; }

    }
}
