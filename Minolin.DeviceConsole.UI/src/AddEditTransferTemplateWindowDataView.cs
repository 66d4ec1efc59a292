/*
 * Holds one row of a transfer template as bindable properties: the destination field and its type,
 * the source items to pick from and the picked item, plus format, fill, constant and conversion
 * settings. The picked item's ID decides which of the format, convert and constant inputs are
 * enabled. A convert dialog is opened for that item and seeded from one of three code lists kept
 * here. When the dialog is accepted, its items are written back into the list that matches the
 * item.
 */
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Collections.Generic;
using Minolin.Presentation.Markup;
using System.Linq;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Each computed flag below is tied to SelectedDesiredData, since none of them has a setter of
    /// its own to report a change.
    /// </summary>
    [Dependency("IsFormatEnable", "SelectedDesiredData")]
    [Dependency("IsConvertEnable", "SelectedDesiredData")]
    [Dependency("IsConstEnable", "SelectedDesiredData")]
    public class AddEditTransferTemplateWindowDataView : PresentationEntity
    {
        public string DestinationField
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string FieldType
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public List<NameIDPair> TheDesiredData
        {
            get { return GetValue<List<NameIDPair>>(); }
            set { SetValue(value); }
        }
        
        public List<string> ConversionType
        {
            get { return GetValue<List<string>>(); }
            set { SetValue(value); }
        }

        public string SelectedConvertType
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string ConvertTypeText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public byte? NumberOfFixedcharacters
        {
            get { return GetValue<byte?>(); }
            set { SetValue(value); }
        }

        public char? CharacterFiller
        {
            get { return GetValue<char?>(); }
            set { SetValue(value); }
        }

        public byte DirectionOfFill
        {
            get { return GetValue<byte>(); }
            set { SetValue(value); }
        }

        public NameIDPair SelectedDesiredData
        {
            get { return GetValue<NameIDPair>(); }
            set { SetValue(value); }
        }

        #region Dependency

        /// <summary>
        /// True only when the picked item has ID 6. It is false while nothing is picked.
        /// </summary>
        public bool IsFormatEnable
        {
            get { return SelectedDesiredData != null && SelectedDesiredData.ID==6; }
        }
       
        #endregion
        
        /// <summary>
        /// True for IDs 5, 7 or 10. The null check keeps the getter from throwing before a
        /// selection exists.
        /// </summary>
        public bool IsConvertEnable
        {
            get { return SelectedDesiredData != null && (SelectedDesiredData.ID==5 || SelectedDesiredData.ID==7 || SelectedDesiredData.ID==10); }
        }
        
        public bool IsConstEnable
        {
            get { return SelectedDesiredData != null && SelectedDesiredData.ID==8 ; }
        }

        public string ConstData
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

       

        /// <summary>
        /// SelectedDesiredData must be set, because its ID is read with no null check and is cast
        /// to ColumnLog to build the window.
        /// </summary>
        private void OpenDialogConvert()
        {
            ConvertTemplateFeildWindow convertWindow = new ConvertTemplateFeildWindow((ColumnLog)SelectedDesiredData.ID);
            if (SelectedDesiredData.ID == (int)ColumnLog.IdentificationType)
            {
                // For identification and traffic types, the window's own items get their saved
                // codes. First throws if an item's parameter ID has no saved code, and a null list
                // leaves the window's defaults as they are.
                if(IdentificationTypeCodes != null)
                    foreach (var item in convertWindow.ViewModle.ConvertItems)
                    {
                        item.Convert = IdentificationTypeCodes.First(n => (int)n.type == item.Parameter.ID)
                            .TypeCode;
                    }
            }
            else if (SelectedDesiredData.ID == (int)ColumnLog.TrafficType)
            {
                if (TrafficTypeCodes != null)
                    foreach (var item in convertWindow.ViewModle.ConvertItems)
                    {
                        item.Convert = TrafficTypeCodes.First(n => (int)n.type == item.Parameter.ID)
                            .TypeCode;
                    }
            }
            else if (SelectedDesiredData.ID == (int)ColumnLog.CustomTrafficType)
            {
                // Custom traffic codes are appended as new items, each named by its numeric type,
                // rather than matched against existing ones.
                if (TrafficTypeCustomCodes != null)
                    foreach (var item in TrafficTypeCustomCodes)
                    {
                        convertWindow.ViewModle.ConvertItems.Add(new ConvertItem { Parameter = new Minolin.Presentation.Markup.NameIDPair(item.type, item.type.ToString()), Convert = item.TypeCode});
                    }
            }
            
            // The stored lists change only when the dialog returns true, so cancelling keeps the
            // previous codes.
            if (convertWindow.ShowDialog() == true)
            {
                // Any ID other than identification or traffic type falls to the last branch and
                // replaces TrafficTypeCustomCodes. Each list is rebuilt whole from the window's
                // items.
                if (SelectedDesiredData.ID == (int)ColumnLog.IdentificationType)
                    IdentificationTypeCodes = convertWindow.ViewModle.ConvertItems.Select(n => new IdentificationTypeCode { type = (IdentificationType)n.Parameter.ID, TypeCode = n.Convert }).ToList();
                else if (SelectedDesiredData.ID == (int)ColumnLog.TrafficType)
                    TrafficTypeCodes = convertWindow.ViewModle.ConvertItems.Select(n => new TrafficTypeCode { type = (TrafficType)n.Parameter.ID, TypeCode = n.Convert }).ToList();
                else
                    TrafficTypeCustomCodes = convertWindow.ViewModle.ConvertItems.Select(n => new TrafficTypeCustomCode { type = n.Parameter.ID, TypeCode = n.Convert }).ToList();
            }
        }
        /// <summary>
        /// These stay null until they are set or a dialog is accepted. While one is null, the
        /// dialog opens with its default items.
        /// </summary>
        public List<IdentificationTypeCode> IdentificationTypeCodes { get; set; }
        public List<TrafficTypeCode> TrafficTypeCodes { get; set; }
        public List<TrafficTypeCustomCode> TrafficTypeCustomCodes { get; set; }
    }


}
