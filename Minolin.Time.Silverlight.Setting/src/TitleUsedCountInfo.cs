using System;
using System.Text;
using Minolin.Time.Silverlight.General;
using System.ComponentModel;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;

namespace Minolin.Time.Silverlight.Setting
{
    /// <summary>
    /// Extends a title record with a usage count and a display name read through
    /// GlobalData.XmlConverter.Convert, re-raising a change notice for it whenever TitleName
    /// changes.
    /// </summary>
    public class TitleUsedCountInfo : Title
    {
        public TitleUsedCountInfo()
        {
            PropertyChanged += TitleUsedCountInfo_PropertyChanged;
        }

        void TitleUsedCountInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TitleName")
            {
                RaisePropertyChanged("TitleNameEx");
            }
        }

        /// <summary>
        /// A plain auto-property: changing UsedCount raises no PropertyChanged event.
        /// </summary>
        public int UsedCount { get; set; }

        public string TitleNameEx
        {
            get { return GlobalData.XmlConverter.Convert(TitleName); }
        }
    }
}
