/*
 * Extends an employment-type record with a usage count and a display name read through
 * GlobalData.XmlConverter.Convert, kept in step with EmploymentTypeName by re-raising a change
 * notice.
 */
using System;
using System.Text;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General;
using System.ComponentModel;

namespace Minolin.Time.Silverlight.Setting
{
    public class EmploymentTypeUsedCountInfo : EmploymentType
    {
        public EmploymentTypeUsedCountInfo()
        {
            PropertyChanged += EmploymentTypeUsedCountInfo_PropertyChanged;
        }

        /// <summary>
        /// Only EmploymentTypeName changes are forwarded, since EmploymentTypeNameEx is computed
        /// from it on each read; setting UsedCount notifies no one.
        /// </summary>
        void EmploymentTypeUsedCountInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "EmploymentTypeName")
            {
                RaisePropertyChanged("EmploymentTypeNameEx");
            }
        }

        public int UsedCount { get; set; }

        public string EmploymentTypeNameEx
        {
            get { return GlobalData.XmlConverter.Convert(EmploymentTypeName); }
        }
    }
}
