using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Configuration;
using Minolin.Activation.Helper;
using Minolin.Time.General;
using Minolin.Time.Setting;
using TimeResult = Minolin.Time.Framework.Result;

namespace Minolin.Time.Silverlight.Web
{
    /// <summary>
    /// The site's application: at start it reads the licence (abilities and limitations) and hands
    /// the activation helper the activation dates kept, encrypted, in the PageFile setting.
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>Names of the licence limitations, one byte each, in the order the licence holds them.</summary>
        private static readonly string[] LimitationNames =
        {
            "PersonelCount", "DeviceCount", "WorkGroupCount", "CalendarCount",
            "OrganizationOperatorCount", "OfficeOperatorCount", "WorkGroupOperatorCount", "LanguageCount"
        };

        private static readonly SemaphoreSlim ActivationLock = new SemaphoreSlim(1, 1);

        private static int ProductID
        {
            get { return int.Parse(WebConfigurationManager.AppSettings["ProductID"]); }
        }

        private static byte AbilityLimitationLength
        {
            get { return byte.Parse(WebConfigurationManager.AppSettings["AbilitiesLength"]); }
        }

        protected void Application_Start(object sender, EventArgs e)
        {
            // The site's languages (setting Cultures, two-letter codes joined by commas), which the
            // text resources and the client's language list follow.
            GlobalData.Cultures = (WebConfigurationManager.AppSettings["Cultures"] ?? "fa").Split(',').Select(n => new CultureInfo(n.Trim())).ToArray();
            ActivationHelper.GetActivationDateTime += (s, args) => args.DateTime = ReadExpireDate()?.ActivationDate;
            ActivationHelper.GetLastCurrentDateTime += (s, args) => args.DateTime = ReadExpireDate()?.LastUpdate;
            ActivationHelper.SetLastCurrentDateTime += (s, args) =>
            {
                var expireDate = ReadExpireDate() ?? new ExpireDate();
                expireDate.LastUpdate = args.DateTime;
                WriteExpireDate(expireDate);
            };
            ActivationHelper.AcquireLock += (s, args) => args.IsAcquired = AcquireLock(true);
            ActivationHelper.ReleaseLock += (s, args) => ReleaseLock();
            ActivationHelper.ActivationChanged += (s, args) =>
            {
                if (args.DateTime.HasValue)
                    UpdateActivationDateTime(args.DateTime.Value);
            };
            GetAbilityLimitation();
        }

        /// <summary>
        /// Reads the licence into GlobalData.ProductAbilities/ProductLimitations; with no licence
        /// (or no activation date in PageFile) both stay null and the product runs unlicensed.
        /// </summary>
        public static void GetAbilityLimitation()
        {
            bool[] abilities;
            byte[] limitations;
            try
            {
                if (ActivationHelper.GetAbilitiesLimitations(ProductID, AbilityLimitationLength, out abilities, out limitations, TimeResult.Logger) == HResult.Succeed
                    && ReadExpireDate()?.ActivationDate != null)
                {
                    var values = new Dictionary<string, uint>();
                    for (int i = 0; i < LimitationNames.Length; i++)
                        values.Add(LimitationNames[i], i < limitations.Length ? limitations[i] : 0u);
                    GlobalData.ProductLimitations = values;
                    GlobalData.ProductAbilities = abilities;
                    return;
                }
            }
            catch (Exception ex)
            {
                TimeResult.Logger.AddLog("GetAbilityLimitation", ex);
            }
            GlobalData.ProductAbilities = null;
            GlobalData.ProductLimitations = null;
        }

        /// <summary>The first serial of this product in the licence store, or null.</summary>
        public static string GetSerialNoOne()
        {
            string serial;
            return ActivationHelper.GetSerialNoOne(ProductID, out serial, TimeResult.Logger) ? serial : null;
        }

        /// <summary>
        /// Takes the activation lock (one activation at a time). With tryOnly it returns false at
        /// once when another holder has it; otherwise it waits for the holder's ReleaseLock.
        /// </summary>
        public static bool AcquireLock(bool tryOnly)
        {
            return ActivationLock.Wait(tryOnly ? 0 : Timeout.Infinite);
        }

        public static void ReleaseLock()
        {
            if (ActivationLock.CurrentCount == 0)
                ActivationLock.Release();
        }

        /// <summary>Stores a new activation date (and last update) in PageFile.</summary>
        public static void UpdateActivationDateTime(DateTime dateTime)
        {
            try
            {
                var expireDate = ReadExpireDate() ?? new ExpireDate();
                expireDate.ActivationDate = dateTime;
                expireDate.LastUpdate = dateTime;
                WriteExpireDate(expireDate);
            }
            catch (Exception ex)
            {
                TimeResult.Logger.AddLog("UpdateActivationDateTime", ex);
            }
        }

        private static ExpireDate ReadExpireDate()
        {
            var pageFile = TimeSettings.Instance.PageFile;
            return string.IsNullOrEmpty(pageFile) ? null : TripleDESCrypto.Decrypt<ExpireDate>(pageFile);
        }

        private static void WriteExpireDate(ExpireDate expireDate)
        {
            TimeSettings.Instance.PageFile = TripleDESCrypto.Encrypt(expireDate);
        }
    }
}
