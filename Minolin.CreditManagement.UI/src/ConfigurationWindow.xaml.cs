/*
 * Lets the user edit the server address and this computer's callback address, then applies them.
 * The window fills a ConfigurationViewModel from LocalSetting. Save passes both addresses to
 * ChangeAddress, which checks them, moves the HTTP URL reservation from the old callback address
 * to the new one by running netsh, registers the callback with the server through
 * ClientSocketClass, and saves both addresses back to LocalSetting. ChangeAddress returns null on
 * success or an error message, and Save shows that message instead of closing.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for ConfigurationWindow.xaml
    /// </summary>
    public partial class ConfigurationWindow : Window
    {
        ConfigurationViewModel prvConfigurationViewModel;

        /// <summary>
        /// The stored addresses are copied into the view model before it is bound, so the fields
        /// open with the current settings. Edits reach LocalSetting only through ChangeAddress.
        /// </summary>
        public ConfigurationWindow()
        {
            InitializeComponent();
            prvConfigurationViewModel = new ConfigurationViewModel();
            prvConfigurationViewModel.CallBackAddress = LocalSetting.Instance.CallBackAddress;
            prvConfigurationViewModel.ServerAddress = LocalSetting.Instance.ServerAddress;
            DataContext = prvConfigurationViewModel;
        }
        private void uxSaveButton_Click(object sender, RoutedEventArgs e)
        {
            var Result = ChangeAddress(prvConfigurationViewModel.ServerAddress,
                prvConfigurationViewModel.CallBackAddress);
            // Any non-empty string from ChangeAddress is an error message meant for the user.
            if (!string.IsNullOrEmpty(Result))
            {
                Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(
                    this
                    , Result
                    , "خطا"
                    , Presentation.Controls.MessageBoxFaButtons.OK
                    , Presentation.Controls.MessageBoxFaIcon.Error);
                return;
            }
            // Runs only when no error was shown, so a failed save keeps the dialog open.
            Close();
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Runs netsh with the given arguments, with no shell and no window, and waits for it to
        /// exit. It returns the standard output and puts the exit code in returnCode.
        /// </summary>
        static string RunCommand(string command, out int returnCode)
        {
            var processInfo = new System.Diagnostics.ProcessStartInfo("netsh", command);
            processInfo.RedirectStandardOutput = true;
            processInfo.UseShellExecute = false;
            processInfo.CreateNoWindow = true;
            var process = System.Diagnostics.Process.Start(processInfo);
            process.WaitForExit();
            returnCode = process.ExitCode;
            var ret = process.StandardOutput.ReadToEnd();
            process.Dispose();
            return ret;
        }
        /// <summary>
        /// Returns null when all steps succeed, or the message for the first failed check. A failed
        /// netsh add sets an error result, but the server call and the save still go ahead. An
        /// exception outside SetCallBack replaces the result with a save-failure message.
        /// </summary>
        public static string ChangeAddress(string ServerAddress,
            string ClientAddress)
        {
            string Result = null;
            Regex Regex = new Regex("^http\\:\\/\\/" + "(" + Solmevel.CommonRegex.GeneralIpV4Address + "|" + Solmevel.CommonRegex.QualifiedInternetDomainName + ")" + "\\:" + Solmevel.CommonRegex.UShortNumber + "\\/?$");
            if (string.IsNullOrEmpty(ServerAddress) || string.IsNullOrEmpty(ClientAddress))
                return "لطفا آدرس سرور و آدرس کارتخوان را وارد نمایید";
            if (!Regex.IsMatch(ServerAddress))
                return "لطفا آدرس سرور را به درستی وارد نمایید";
            if (!Regex.IsMatch(ClientAddress))
                return "لطفا آدرس کامپیوتر جاری را به درستی وارد نمایید";
            try
            {
                // Both addresses get a trailing slash, so input typed with or without one compares
                // equal to the stored callback address, which was saved in the same form.
                if (ClientAddress.Last() != '/')
                    ClientAddress += "/";
                if (ServerAddress.Last() != '/')
                    ServerAddress += "/";
                string newAddress;
                System.Text.RegularExpressions.Match match;
                int returnCode;
                string returnMessage;
                //لغو تخصیص نام به آدرس قبلی
                if (LocalSetting.Instance.CallBackAddress != ClientAddress)
                {
                    // The old reservation is removed only when the callback address changes. If
                    // the stored value does not fit the pattern, no delete command is run.
                    newAddress = LocalSetting.Instance.CallBackAddress;
                    match = Regex.Match(newAddress);
                    if (match.Success)
                    {
                        newAddress = newAddress.Replace(match.Groups[1].Value, "+");
                        returnMessage = RunCommand("http delete urlacl url=" + newAddress, out returnCode);
                        Program.Logger.AddLog("Netsh delete '" + newAddress + "':" + returnMessage, Solmevel.LoggingLevel.Debug);
                    }
                }
                //تخصیص نام به آدرسی که به عنوان آدرس کامپیوتر جاری وارد شده است
                newAddress = ClientAddress;
                match = Regex.Match(newAddress);
                // The new address already passed the pattern check above, and a trailing slash is
                // allowed by the pattern, so this match succeeds without being tested.
                newAddress = newAddress.Replace(match.Groups[1].Value, "+");
                returnMessage = RunCommand("http add urlacl url=" + newAddress + " user=Everyone", out returnCode);
                Program.Logger.AddLog("Netsh add '" + newAddress + "':" + returnMessage, Solmevel.LoggingLevel.Debug);
                // A non-zero exit code marks the result as failed, but the steps below still run.
                if (returnCode != 0)
                    Result = "اعمال تنظیمات با خطا مواجه شد";
                // A failure of SetCallBack is only logged, so a server that cannot be reached does
                // not stop the addresses from being saved.
                ClientSocket.ClientSocketClass clientSocket = new ClientSocket.ClientSocketClass(ServerAddress, null);
                try
                {
                    clientSocket.SetCallBack(null, ClientAddress);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("SetCallBack error", ex, Solmevel.LoggingLevel.Debug);
                }
                // Addresses are stored with their trailing slash, which is the form compared
                // against at the next save.
                LocalSetting.Instance.CallBackAddress = ClientAddress;
                LocalSetting.Instance.ServerAddress = ServerAddress;
                LocalSetting.Instance.SaveData();
            }
            catch (Exception ex)
            {
                // An exception from netsh ends the try block before the addresses are assigned, so
                // LocalSetting keeps its earlier values.
                Program.Logger.AddLog("Error applying configuration", ex, Solmevel.LoggingLevel.Debug);
                Result = "ثبت تنظیمات با خطا مواجه شد";
            }
            return Result;
        }
    }
    /// <summary>
    /// Bound state of the window: the two address strings the user edits, which Save reads when it
    /// calls ChangeAddress.
    /// </summary>
    public class ConfigurationViewModel : Solmevel.DataEntity
    {
        public string ServerAddress
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string CallBackAddress
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
    }
}
