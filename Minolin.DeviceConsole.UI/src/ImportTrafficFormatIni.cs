/*
 * Holds the saved import format that ImportTrafficWindow uses to turn a traffic file into rows.
 * The window reads ImportTrafficFormatIni.Instance and copies its separators, date and time
 * formats, calendar flag and three lists onto a ConvertTraffic before calling Convert. The three
 * entity classes are the items of those lists: ImportFieldItem gives one field's layout, and the
 * other two map names to traffic and identification type IDs. Every property goes through
 * GetValue/SetValue except the two ID properties.
 */
using Minolin.Presentation.Markup;
using System;
using Solmevel;
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// One field of the record layout; KnownType tells a DataContract serializer to expect
    /// NameIDPair, which Field holds.
    /// </summary>
    [Serializable()]
    [System.Runtime.Serialization.KnownType(typeof(NameIDPair))]
    public class ImportFieldItem : PresentationEntity
    {
        public NameIDPair Field
        {
            get { return GetValue<NameIDPair>(); }
            set { SetValue(value); }
        }

        public int CharCount
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string LeftText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string RightText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Constant
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }


    }

    [Serializable()]
    public class ImportTrafficType : PresentationEntity
    {
        /// <summary>
        /// ID is a plain auto-property, so unlike the other properties it is not kept through
        /// SetValue.
        /// </summary>
        public TrafficType ID
        {
            get;
            set;
        }

        public string TrafficTypeName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string TrafficTypeFrom
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
    }

    [Serializable()]
    public class ImportIdentificationType : PresentationEntity
    {
        /// <summary>
        /// Like ImportTrafficType.ID, this is an auto-property outside the GetValue/SetValue store.
        /// </summary>
        public Minolin.DeviceConsole.ClientSocket.IdentificationType ID
        {
            get;
            set;
        }

        public string IdentificationTypeName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string IdentificationTypeFrom
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
    }

    [IniFile("ImportTrafficFormat"), Serialization(SerializationType.Solmevel)]
    public class ImportTrafficFormatIni : FileSettings
    {
        /// <summary>
        /// Read again by ImportTrafficWindow each time it processes a file, so each run uses the
        /// current values.
        /// </summary>
        internal static readonly ImportTrafficFormatIni Instance;
        /// <summary>
        /// The static constructor runs once, before Instance is first used, so the first access
        /// already sees the stored data; LoadData fills the object created on the line above, so
        /// the two calls must stay in this order.
        /// </summary>
        static ImportTrafficFormatIni()
        {
            Instance = new ImportTrafficFormatIni();
            Instance.LoadData();
        }

        public NameIDPair RecordSeparatorTypeItem
        {
            get { return GetValue<NameIDPair>(); }
            set { SetValue(value); }
        }

        public NameIDPair FieldSeparatorTypeItem
        {
            get { return GetValue<NameIDPair>(); }
            set { SetValue(value); }
        }
        
        public NameIDPair DateFormatItem
        {
            get { return GetValue<NameIDPair>(); }
            set { SetValue(value); }
        }
                      
        public NameIDPair TimeFormatItem
        {
            get { return GetValue<NameIDPair>(); }
            set { SetValue(value); }
        }

        public bool IsGregorian
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ImportFieldItem> Fields
        {
            get { return GetValue<ObservableCollection<ImportFieldItem>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ImportTrafficType> ImportTrafficTypes
        {
            get { return GetValue<ObservableCollection<ImportTrafficType>>(); }
            set { SetValue(value); }
        }
        
        public ObservableCollection<ImportIdentificationType> ImportIdentificationTypes
        {
            get { return GetValue<ObservableCollection<ImportIdentificationType>>(); }
            set { SetValue(value); }
        }
    }
}
