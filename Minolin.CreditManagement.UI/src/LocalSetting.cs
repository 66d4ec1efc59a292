using Solmevel;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// This computer's settings, kept in LocalSetting.ini beside the program: the service address,
    /// the address of this computer's callback endpoint (card reads from the service), the default
    /// reader and printer, the RF reader's COM port and the tabs open at the last exit.
    /// </summary>
    [IniFile("LocalSetting")]
    public class LocalSetting : FileSettings
    {
        public static readonly LocalSetting Instance = new LocalSetting();

        [Default("http://127.0.0.1:8734/")]
        public string ServerAddress
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        [Default("http://127.0.0.1:8735/")]
        public string CallBackAddress
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int? DefaultReaderID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public int? DefaultPrinterID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public string RFReaderPort
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string[] PreviousOpenedTabs
        {
            get { return GetValue<string[]>(); }
            set { SetValue(value); }
        }
    }
}
