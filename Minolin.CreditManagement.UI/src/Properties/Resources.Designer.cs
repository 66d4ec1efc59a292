namespace Minolin.CreditManagement.UI.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx: the report templates (Resources/*.xml, loaded with
    /// StiReport.LoadPackedReport) and the logo the reports show.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.CreditManagement.UI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string CardTransactionAggregateReport => ResourceManager.GetString("CardTransactionAggregateReport", Culture);

        internal static string CardTransactionDenotativeReport => ResourceManager.GetString("CardTransactionDenotativeReport", Culture);

        internal static string CardTransactionDetailedDenotativeReport => ResourceManager.GetString("CardTransactionDetailedDenotativeReport", Culture);

        internal static string ItemTransactionAggregateReport => ResourceManager.GetString("ItemTransactionAggregateReport", Culture);

        internal static string ItemTransactionDenotativeReport => ResourceManager.GetString("ItemTransactionDenotativeReport", Culture);

        internal static string ItemTransactionDetailedDenotativeReport => ResourceManager.GetString("ItemTransactionDetailedDenotativeReport", Culture);

        internal static string UserTransactionAggregateReport => ResourceManager.GetString("UserTransactionAggregateReport", Culture);

        internal static string UserTransactionDenotativeReport => ResourceManager.GetString("UserTransactionDenotativeReport", Culture);

        internal static global::System.Drawing.Bitmap palizlogo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("palizlogo", Culture);
    }
}
