/*
 * Two bindable entities for a template-conversion window. ConvertTemplateFeildWindowViewModle
 * holds a type name, a flag for add/remove mode and the list of ConvertItem rows. Each ConvertItem
 * pairs a NameIDPair parameter with a Convert string and a display flag. All values are kept in
 * the PresentationEntity base through GetValue/SetValue under their property names.
 */
using Solmevel.Presentation;
using Minolin.Presentation.Markup;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.UI
{
    public class ConvertTemplateFeildWindowViewModle : PresentationEntity
    {
        public string TypeName
        {
            get { return GetValue<string>("TypeName"); }
            set { SetValue("TypeName", value); }
        }

        public bool IsRemoveAddModeEnable
        {
            get { return GetValue<bool>("IsRemoveAddModeEnable"); }
            set { SetValue("IsRemoveAddModeEnable", value); }
        }

        /// <summary>
        /// Replacing the whole collection goes through SetValue. Adding or removing rows changes
        /// only the collection that is already assigned.
        /// </summary>
        public ObservableCollection<ConvertItem> ConvertItems
        {
            get { return GetValue<ObservableCollection<ConvertItem>>("ConvertItems"); }
            set { SetValue("ConvertItems", value); }
        }
    }

    public class ConvertItem : PresentationEntity
    {
        public NameIDPair Parameter
        {
            get { return GetValue<NameIDPair>("Parameter"); }
            set { SetValue("Parameter", value); }
        }

        public string Convert
        {
            get { return GetValue<string>("Convert"); }
            set { SetValue("Convert", value); }
        }

        /// <summary>
        /// The string key must stay identical to the property name, or reads and writes will use
        /// different entries.
        /// </summary>
        public bool IsNotCustomShow
        {
            get { return GetValue<bool>("IsNotCustomShow"); }
            set { SetValue("IsNotCustomShow", value); }
        }
    }
}
