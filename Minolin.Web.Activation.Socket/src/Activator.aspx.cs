/*
 * Renders either the application's host page or a multi-step activation wizard, depending on
 * whether the machine holds a valid activation record. RenderControl checks a debug switch or the
 * HKLM registry records written by ActivateSerial. It then either fills the Default template or,
 * driven by the "action" request value, fills the Activation1 or Activation2 templates. Wizard
 * state passes between requests in session: ActivationType from the mode step, and SerialNo1 and
 * SerialNo2 from the verify step, all read back by the getActivationCode step. Native
 * SystemClient.dll calls derive and check serials, and a zero return is treated as success
 * throughout.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Win32;
using System.Web.UI;
using Microsoft.Web.Administration;

namespace Minolin.Web.Activation.Socket
{
    public class Activator : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by all requests; here it records only native error codes and caught exceptions.
        /// </summary>
        internal static readonly Solmevel.Logger Logger = new Solmevel.Logger("Application");

        /// <summary>
        /// The native imports take ANSI, null-terminated strings; byte[] and StringBuilder
        /// arguments are passed as buffers whose size the caller sets.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("SystemClient.dll", EntryPoint = "GetAL", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern uint GetAL([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string code, byte[] al, byte length);

        [DllImport("SystemClient.dll", EntryPoint = "GetSNo2", CharSet = CharSet.Ansi)]
        private static extern uint GetSNo2([In, MarshalAs(UnmanagedType.LPStr)] string code, StringBuilder serial);

        [DllImport("SystemClient.dll", EntryPoint = "CheckSerial", CharSet = CharSet.Ansi)]
        private static extern uint CheckSerial([In, MarshalAs(UnmanagedType.LPStr)] string code, byte length);

        [DllImport("SystemClient.dll", EntryPoint = "Chp", CharSet = CharSet.Ansi)]
        private static extern uint Chp([In, MarshalAs(UnmanagedType.LPStr)] string code, byte[] productID, byte type);

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Replaces the page's normal rendering: the whole response body is a resource template
        /// with {placeholder} tokens substituted, written once at the end.
        /// </summary>
        public override void RenderControl(HtmlTextWriter writer)
        {
            Boolean IsActivated = false;
            // Any value for DebugMode, even an empty one, skips the registry check and treats the
            // site as activated.
            if (System.Web.Configuration.WebConfigurationManager.AppSettings["DebugMode"] != null)
                IsActivated = true;
            else
            {
                // Each subkey is an activation record named by a serial one, as ActivateSerial
                // writes it; if the key does not exist the site stays unactivated.
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Calvitro"))
                {
                    if (regKey != null)
                    {
                        foreach (String subKeyName in regKey.GetSubKeyNames())
                        {
                            Int32 productID;
                            // Chp picks the record that belongs to this product: the configured
                            // ProductID is passed as its four BitConverter bytes in machine byte
                            // order. A missing or non-numeric ProductID makes TryParse fail, so no
                            // record matches.
                            if (Int32.TryParse(System.Web.Configuration.WebConfigurationManager.AppSettings["ProductID"], out productID) &&
                                Chp(subKeyName, BitConverter.GetBytes(productID), 0) == 0)
                            {
                                using (RegistryKey subKey = regKey.OpenSubKey(subKeyName))
                                {
                                    // Byte.Parse throws if AbilitiesLength is missing or above
                                    // 255; the same setting sizes the check made in
                                    // ActivateSerial.
                                    Byte length = Byte.Parse(System.Web.Configuration.WebConfigurationManager.AppSettings["AbilitiesLength"]);
                                    Byte[] abilities = new Byte[length];
                                    String serialNoThree = subKey.GetValue("Serial").ToString();
                                    // The stored serial three must pass GetAL, which fills the
                                    // abilities buffer, for the record to count.
                                    IsActivated = GetAL(serialNoThree, abilities, length) == 0;
                                }
                                // Only the first record Chp accepts is checked; if its GetAL
                                // fails, later records are not tried.
                                break;
                            }
                        }
                    }
                }
            }

            StringBuilder sb = null;
            if (IsActivated)
            {
                string Language = Context.Request.QueryString["lang"];
                // The Default template hosts the client application; {xap} gets the xap
                // appSetting, and {PageTitle} stays in the text when PageTitle is unset.
                sb = new StringBuilder(Properties.Resources.Default);

                String PageTitel = System.Web.Configuration.WebConfigurationManager.AppSettings["PageTitle"];
                if (PageTitel != null)
                    sb = sb.Replace("{PageTitle}", PageTitel);
                sb = sb.Replace("{xap}", System.Web.Configuration.WebConfigurationManager.AppSettings["xap"]);

                // WOW64 or Win64 in the user agent marks a 64-bit Windows browser, so the 64-bit
                // installer is linked; any other agent gets the x86 one.
                if (Request.UserAgent.Contains("WOW64") || Request.UserAgent.Contains("Win64"))
                    sb = sb.Replace("{SilverlightAddress}", "Silverlight_x64.exe");
                else
                    sb = sb.Replace("{SilverlightAddress}", "Silverlight_x86.exe");
            }
            else
            {
                // Request[...] searches the query string, form, cookies and server variables, so
                // the step can come from a posted form or a link; a missing value or "previous"
                // restarts at the first page.
                string action = Context.Request["action"];
                if (action == null || action == "previous")
                    sb = new StringBuilder(Minolin.Web.Activation.Socket.Properties.Resources.Activation1);
                else if (action == "activationMode")
                {
                    // The chosen mode is kept for later steps: "1" makes getActivationCode fetch
                    // serial three from the remote service, and any other value reads serial three
                    // from the posted SerialNo3 field.
                    Session["ActivationType"] = this.Context.Request["ActivationRadio"];
                    // The mode page starts with the activation button disabled and the status
                    // image hidden until a serial is verified.
                    sb = SetActivationMode(null, null, "display:none");
                }
                else if (action == "verify")
                {
                    sb = new StringBuilder(Minolin.Web.Activation.Socket.Properties.Resources.Activation2);

                    string Type = Session["ActivationType"] as string;
                    string serialNoOne = this.Context.Request["SerialNo1"];
                    // The posted serial is HTML-encoded before it is echoed back into the page.
                    sb = sb.Replace("{sn1}", HttpUtility.HtmlEncode(serialNoOne));

                    try
                    {
                        // Capacity 21 is the output buffer GetSNo2 writes into; dashes are removed
                        // from serial one before the call.
                        StringBuilder serialTwo = new StringBuilder(21);
                        UInt32 hresult = GetSNo2(serialNoOne.Replace("-", ""), serialTwo);
                        if (hresult == 0)
                        {
                            Int32 len = serialTwo.Length;
                            // Inserts a dash before every sixth character counted from the right,
                            // working right to left so the earlier positions stay valid. For a
                            // 20-character result, i = 6, 12, 18 insert at 14, 8 and 2, giving
                            // groups of 2-6-6-6; for 18 characters only 12 and 6 are used, giving
                            // 6-6-6 with no leading dash.
                            for (Int32 i = 1; i < len; i++)
                            {
                                if (i % 6 == 0)
                                    serialTwo.Insert(len - i, '-');
                            }
                            // Serial two is stored with dashes and serial one as typed;
                            // getActivationCode strips dashes from both before using them.
                            Session["SerialNo2"] = serialTwo.ToString();
                            Session["SerialNo1"] = serialNoOne;
                            // Type "1" hides the {style} section; every other mode locks the
                            // serial-one field and shows serial two in {sn2}.
                            if (Type == "1")
                                sb = sb.Replace("{FormTitle}", "فعال سازی از طریق اینترنت")
                                    .Replace("{style}", "display:none");
                            else
                                sb = sb.Replace("{FormTitle}", "فعال سازی از طریق پیامک یا تلفن گویا")
                                    .Replace("{IsSerialNoOneDisabled}", "disabled=\"disabled\"")
                                    .Replace("{sn2}", serialTwo.ToString());
                            sb = sb.Replace("{IsActivationButtonDisabled}", "")
                                .Replace("{ErrorMessage}", "")
                                .Replace("{imageSrc}", "ResourceLoader.ashx?CT=image%2Fpng&RN=Valid");
                        }
                        else
                        {
                            // A non-zero code re-renders the mode page with the typed serial
                            // refilled and the invalid-mark image, and the code is logged in hex.
                            sb = SetActivationMode(serialNoOne, null, null);
                            sb = sb.Replace("{imageSrc}", "ResourceLoader.ashx?CT=image%2Fpng&RN=Invalid");
                            Logger.AddLog("Get second serial error hresult : " + hresult.ToString("X"), Solmevel.LoggingLevel.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reached on any exception, including the NullReferenceException from
                        // Replace when no SerialNo1 was posted; the status image is shown here,
                        // because imageDisplay stays null and its placeholder is removed.
                        sb = SetActivationMode(serialNoOne, "اعتبار سنجی سریال با مشکل مواجه شد");
                        sb = sb.Replace("{imageSrc}", "ResourceLoader.ashx?CT=image%2Fpng&RN=Invalid");
                        Logger.AddLog("Verify Error", ex, Solmevel.LoggingLevel.Error);
                    }
                }
                else if (action == "getActivationCode")
                {
                    sb = sb = new StringBuilder(Minolin.Web.Activation.Socket.Properties.Resources.Activation2);
                    string Type = Session["ActivationType"] as string;
                    string serialTwo = Session["SerialNo2"] as string;
                    string serialOne = Session["SerialNo1"] as string;
                    MinolinActivationClient _client = new MinolinActivationClient();
                    Byte alLength = Byte.Parse(System.Web.Configuration.WebConfigurationManager.AppSettings["AbilitiesLength"]);
                    String serialNoThree = String.Empty;

                    // In online mode the remote service is asked for serial three using the
                    // undashed serial two; a non-zero Result only sets the form title early, and
                    // the flow continues with whatever code came back.
                    if (Type == "1")
                    {
                        if (_client.GetActivationCode(serialTwo.Replace("-", ""), out serialNoThree) != 0)
                            sb = sb.Replace("{FormTitle}", "فعال سازی از طریق اینترنت");
                    }
                    else
                        serialNoThree = this.Context.Request["SerialNo3"].Replace("-", "");

                    // This preset text survives only when serialNoThree is empty, because the &&
                    // then skips ActivateSerial, which otherwise always overwrites it through its
                    // out parameter.
                    string errorMesage = "سریال قبلا فعال شده است";
                    if (!String.IsNullOrEmpty(serialNoThree) && ActivateSerial(serialOne.Replace("-", ""), serialNoThree, alLength, out errorMesage))
                    {
                        // Only for this one xap path is the named IIS application pool recycled
                        // through Microsoft.Web.Administration; any failure, such as missing
                        // rights, is ignored.
                        if (System.Web.Configuration.WebConfigurationManager.AppSettings["xap"] == @"ClientBin/Minolin.Time.Silverlight.xap")
                        {
                            try
                            {
                                ServerManager serverManager = new ServerManager();
                                ApplicationPool appPool = serverManager.ApplicationPools.FirstOrDefault(n => n.Name == "MinolinTimeAppPool");
                                if (appPool != null)
                                    appPool.Recycle();
                            }
                            catch
                            {

                            }
                        }
                        // Redirecting to the same URL makes the next request run the registry
                        // check again and render the activated page; Redirect ends the response,
                        // so writer.Write below is not reached on this path.
                        Context.Response.Redirect(Context.Request.Url.ToString());
                    }
                    else
                    {
                        // On failure the page is rebuilt with serial one shown but locked, serial
                        // two cleared, and the error text from ActivateSerial.
                        sb = sb.Replace("{IsActivationButtonDisabled}", "")
                                    .Replace("{sn1}", HttpUtility.HtmlEncode(serialOne))
                                    .Replace("{sn2}", "")
                                    .Replace("{IsSerialNoOneDisabled}", "disabled=\"disabled\"")
                                    .Replace("{imageDisplay}", "")
                                    .Replace("{ErrorMessage}", errorMesage)
                                    .Replace("{imageSrc}", "ResourceLoader.ashx?CT=image%2Fpng&RN=Valid");
                        if (Type == "1")
                            sb = sb.Replace("{FormTitle}", "فعال سازی از طریق اینترنت").Replace("{style}", "display:none");
                        else
                            sb = sb.Replace("{FormTitle}", "فعال سازی از طریق پیامک یا تلفن گویا").Replace("{style}", "");
                    }
                }
            }
            // An action value matching none of the branches leaves sb null, and writing a null
            // object outputs nothing, so the page comes out empty.
            writer.Write(sb);
        }

        /// <summary>
        /// Checks serial three with CheckSerial and, on a zero result, records the activation in
        /// the same HKLM key RenderControl reads, in a subkey named after the undashed serial one,
        /// holding the application folder and serial three. Writing to HKLM needs registry write
        /// rights for the worker process; any exception is logged and turned into the generic retry
        /// message.
        /// </summary>
        private Boolean ActivateSerial(string serialNo1, string serialNo3, byte alLength, out string errorMessage)
        {
            try
            {
                UInt32 hresult = CheckSerial(serialNo3, alLength);
                if (hresult == 0)
                {
                    using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Calvitro"))
                    {
                        using (RegistryKey subKey = regKey.CreateSubKey(serialNo1))
                        {
                            subKey.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory);
                            subKey.SetValue("Serial", serialNo3);
                        }
                    }
                    errorMessage = null;
                    return true;
                }
                Logger.AddLog("Get Ability Error Hresult : " + hresult.ToString("X"), Solmevel.LoggingLevel.Error);
                errorMessage = "در حال حاظر امکان فعال سازی نمی باشد، لطفا دوباره امتحان کنید";
                return false;
            }
            catch (Exception ex)
            {
                Logger.AddLog("Get third serial error", ex, Solmevel.LoggingLevel.Error);
                errorMessage = "در حال حاظر امکان فعال سازی نمی باشد، لطفا دوباره امتحان کنید";
                return false;
            }
        }

        /// <summary>
        /// Builds the Activation2 page for the mode step and for failed verification, with the
        /// activation button disabled, serial two empty and serial one editable. A null argument
        /// makes StringBuilder.Replace remove the placeholder, so the defaults leave those parts
        /// blank.
        /// </summary>
        private StringBuilder SetActivationMode(String sn1 = null, String errorMessage = null, String imageDisplay = null)
        {
            string Type = Session["ActivationType"] as string;
            StringBuilder sb;
            sb = new StringBuilder(Minolin.Web.Activation.Socket.Properties.Resources.Activation2);
            sb = sb.Replace("{IsActivationButtonDisabled}", "disabled=\"disabled\"")
                .Replace("{sn1}", HttpUtility.HtmlEncode(sn1))
                .Replace("{sn2}", "")
                .Replace("{IsSerialNoOneDisabled}", "")
                .Replace("{imageDisplay}", imageDisplay)
                .Replace("{ErrorMessage}", errorMessage);
            // The {style} section and the form title follow the mode stored in session; when no
            // mode is stored the non-"1" branch is used.
            if (Type == "1")
            {
                sb = sb.Replace("{style}", "display:none");
                sb = sb.Replace("{FormTitle}", "فعال سازی از طریق اینترنت");
            }
            else
            {
                sb = sb.Replace("{style}", "");
                sb = sb.Replace("{FormTitle}", "فعال سازی از طریق پیامک یا تلفن گویا");
            }
            return sb;
        }
    }
}
