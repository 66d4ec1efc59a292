using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Minolin.Time.Web.Web_Clients;
using Minolin.Time.Web.Web_Services;

namespace Minolin.Time.Web
{
    /// <summary>
    /// The mobile site's application: the request types and day statuses read at sign-in, shared by
    /// every session, and the helpers the JSON service uses.
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>DateTime ticks of 1970-01-01 UTC: the JSON dates are milliseconds from it.</summary>
        public static readonly long UnixEpochTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

        /// <summary>The request types of 102 with the laws added as types, named at sign-in.</summary>
        public static List<RequestType> RequestTypes { get; set; }

        /// <summary>The day statuses: the laws and the fixed statuses of the resources.</summary>
        public static List<NameIDPair> DayStatuses { get; set; }

        /// <summary>
        /// Whether sign-in asks for a captcha: 102's setting IsCaptchaEnabled, read from its
        /// GeneralService.
        /// </summary>
        public static bool IsCaptchaEnabled
        {
            get
            {
                var client = new GeneralServiceClient();
                string value;
                bool enabled;
                return client.GetSettings().TryGetValue("IsCaptchaEnabled", out value) && bool.TryParse(value, out enabled) && enabled;
            }
        }

        /// <summary>
        /// Picks the text of one culture from a multilingual value
        /// ("&lt;rs&gt;&lt;fa&gt;...&lt;/fa&gt;&lt;en&gt;...&lt;/en&gt;&lt;/rs&gt;"); any other value is returned as it is.
        /// </summary>
        public static string ConvertFromXML(string value, string uiCulture)
        {
            if (string.IsNullOrWhiteSpace(value) || !value.TrimStart().StartsWith("<rs>", StringComparison.Ordinal))
                return value;
            try
            {
                var elements = XElement.Parse(value.Trim()).Elements().ToList();
                var element = elements.FirstOrDefault(n => n.Name.LocalName == uiCulture) ?? elements.FirstOrDefault();
                return element == null ? string.Empty : element.Value;
            }
            catch (System.Xml.XmlException)
            {
                return value;
            }
        }
    }
}
