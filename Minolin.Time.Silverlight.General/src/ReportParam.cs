/*
 * Bundles the inputs of a report request: the chosen template and its conditions, an individual
 * flag, a full name, the caller's token bytes, the calendar flag, a UI culture name and the report
 * type identifier. Each property is marked as a data member for serialization.
 */
using Minolin.Time.Silverlight.General.ReportServiceReference;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.Time.Silverlight.General
{
    public class ReportParam
    {
        [DataMember()]
        public ReportTemplateInfo ReportTemplateInfo { get; set; }
        [DataMember()]
        public ObservableCollection<ReportCondition> Conditions { get; set; }
        [DataMember()]
        public bool IsIndividual { get; set; }
        [DataMember()]
        public string FullName { get; set; }
        [DataMember()]
        public byte[] Token { get; set; }
        [DataMember()]
        public bool IsGregorian { get; set; }
        [DataMember()]
        public string UICulture { get; set; }
        [DataMember()]
        public int ReportTypeID { get; set; }
    }
}
