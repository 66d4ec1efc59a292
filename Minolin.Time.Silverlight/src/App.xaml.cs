/*
 * Asks the server for product abilities and limitations when the application starts, and shows the
 * main page only once that call returns. When the call succeeds, the completion handler stores the
 * results in GlobalData, picks English or Farsi from the query string, a cookie or the language
 * limit, and starts an update check when running out of browser. The service client is created and
 * wired in the constructor so that it is ready before the Startup handler calls it. Unhandled
 * exceptions outside a debugger are marked handled and passed to the hosting page as a JavaScript
 * error.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight
{
    public partial class App : Application
    {

        #region Private Members

        /// <summary>
        /// Service client shared by the constructor, which subscribes its completion event, and
        /// Application_Startup, which starts the call.
        /// </summary>
        General.GeneralServiceReference.GeneralServiceClient prvGeneralClient;

        #endregion

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();

            prvGeneralClient = new General.GeneralServiceReference.GeneralServiceClient();
            // Subscribed here, before Startup can fire, so the completion of the call made in
            // Application_Startup is always observed.
            prvGeneralClient.GetProductAbilityLimitationCompleted+=new EventHandler<General.GeneralServiceReference.GetProductAbilityLimitationCompletedEventArgs>(PrvGeneralClient_GetProductAbilityLimitationCompleted);
        }

        private void PrvGeneralClient_GetProductAbilityLimitationCompleted(object sender, General.GeneralServiceReference.GetProductAbilityLimitationCompletedEventArgs e)
        {
            if (e.Error == null)
            {
               // A false Result or an Error leaves GlobalData untouched and skips culture
               // selection and the update check, but the page is still shown below.
               if(e.Result)
               {
                   GlobalData.ProductAblities = e.abilities;
                   GlobalData.ProductLimitations = e.limitations;
                   // With more than one language allowed, a "lang" query parameter wins over the
                   // cookie; otherwise Farsi is forced and written to the cookie.
                   if (e.limitations["LanguageCount"] > 1)
                   {
                       string cultureName;
                      
                       if (HtmlPage.Document.QueryString.ContainsKey("lang"))
                       {
                           cultureName = HtmlPage.Document.QueryString["lang"];
                           // Any value containing "en" in any case selects English, e.g.
                           // "?lang=en-US" or "?lang=EN"; everything else, e.g. "?lang=fa",
                           // selects Farsi. The choice is saved in the cookie for later visits.
                           if (cultureName.ToLower().Contains("en"))
                           {
                               GlobalClass.SetCookie("CurrentUICulture", "EN");
                               GlobalData.UICulture = "en";
                               System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                               System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                           }
                           else
                           {
                               GlobalClass.SetCookie("CurrentUICulture", "FA");
                               GlobalData.UICulture = "fa";
                               System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
                               System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fa-IR");
                           }
                       }
                       else
                       {
                           // Without a query parameter, only a cookie value of exactly "EN"
                           // selects English; a missing or other value falls back to Farsi. The
                           // cookie is read but not rewritten in this branch.
                           cultureName = GlobalClass.GetCookie("CurrentUICulture");
                           if (!string.IsNullOrEmpty(cultureName) && cultureName == "EN")
                           {
                               GlobalData.UICulture = "en";
                               System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                               System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                           }
                           else
                           {
                               GlobalData.UICulture = "fa";
                               System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
                               System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fa-IR");
                           }
                           
                       }
                       
                   }
                   else
                   {
                       GlobalClass.SetCookie("CurrentUICulture", "FA");
                       GlobalData.UICulture = "fa";
                       System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
                       System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fa-IR");
                   }


                   // Subscribed only on the success path, so update notifications depend on the
                   // limitations call succeeding.
                   Current.CheckAndDownloadUpdateCompleted += new CheckAndDownloadUpdateCompletedEventHandler(Current_CheckAndDownloadUpdateCompleted);
                   if (Current.IsRunningOutOfBrowser)
                   {
                       Current.CheckAndDownloadUpdateAsync();
                   }
               }
            }
            // Set on every path, including errors, so the main page always appears once the call
            // completes; before that no root visual exists.
            this.RootVisual = new MainPage();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
           // Only starts the asynchronous call; culture and RootVisual are settled later in the
           // completion handler.
           prvGeneralClient.GetProductAbilityLimitationAsync();
        }

        void Current_CheckAndDownloadUpdateCompleted(object sender, CheckAndDownloadUpdateCompletedEventArgs e)
        {
            if (e.UpdateAvailable)
            {
                NotificationWindow notificationWindow = new NotificationWindow();

                Controls.NotificationControl notification = new Controls.NotificationControl();

                notificationWindow.Content = notification;
                // The notification stays up for 3000 milliseconds. It is only reached from an
                // update check, which is started only out of browser.
                notificationWindow.Show(3000);
            }
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached the exception is left unhandled so the debugger can break
            // on it.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                e.Handled = true;
                // Reporting is queued on the dispatcher rather than run inside the exception
                // event.
                Deployment.Current.Dispatcher.BeginInvoke(delegate()
                {
                    ReportErrorToDOM(e);
                }
                );
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                String errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal \n so the text
                // cannot end the JavaScript string literal built below; e.g. Bad "x" becomes Bad
                // 'x'.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");
                // Throwing inside Eval raises the error in the hosting page's script environment;
                // any failure of this call is swallowed by the empty catch.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
