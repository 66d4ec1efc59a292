/*
 * Extends an access-template record with a user count and a display name read through
 * GlobalData.XmlConverter.Convert, kept in step with AccessTemplateName by re-raising a change
 * notice.
 */
using System;
using System.Text;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General;
using System.ComponentModel;

namespace Minolin.Time.Silverlight.Setting
{
    public class AccessTemplateUserCountInfo : AccessTemplateInfo
    {
        public AccessTemplateUserCountInfo()
        {
            PropertyChanged += AccessTemplateUserCountInfo_PropertyChanged;
        }

        /// <summary>
        /// Forwards only AccessTemplateName changes, because AccessTemplateNameEx is computed from
        /// it on each read; setting UserCount raises no notice.
        /// </summary>
        void AccessTemplateUserCountInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AccessTemplateName")
            {
                RaisePropertyChanged("AccessTemplateNameEx");
            }
        }

        public int UserCount { get; set; }

        public string AccessTemplateNameEx
        {
            get { return GlobalData.XmlConverter.Convert(AccessTemplateName); }
        }
    }
}
