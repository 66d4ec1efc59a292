/*
 * Carries a report request that the report page decodes from Base64 with DataContractSerializer.
 * Only DataMember properties travel. The contract namespace must match the one the sender wrote,
 * or the root element is not recognised.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Minolin.Time.Report;

namespace Minolin.Time.Silverlight.Web {
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Silverlight.General")]
    public class ReportParam {
        [DataMember]
        public ReportTemplateInfo ReportTemplateInfo { get; set; }

        [DataMember]
        public ObservableCollection<ReportCondition> Conditions { get; set; }

        [DataMember]
        public bool IsIndividual { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public byte[] Token { get; set; }

        [DataMember]
        public bool IsGregorian { get; set; }

        [DataMember]
        public string UICulture { get; set; }

        /// <summary>
        /// ReportTypeID, IsIndividual and IsGregorian are used only for template IDs other than -1,
        /// -2 and -3.
        /// </summary>
        [DataMember]
        public int ReportTypeID { get; set; }
    }
}
