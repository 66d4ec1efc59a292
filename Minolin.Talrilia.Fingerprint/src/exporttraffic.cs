/*
 * Holds the optional start and end dates chosen in the export dialog.
 */
using System;

namespace Minolin.Talrilia.Fingerprint
{
    public class ExportTraffic
    {
        #region Public
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
        #endregion
    }
}
