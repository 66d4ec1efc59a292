/*
 * Holds the console's stored settings as named values read and written through the base class's
 * GetValue and SetValue, with each property using its own name as the key. The constructor checks
 * for a stored export template. When there is none, it builds a default one with separator and
 * time-format choices, a date pattern, nine fields and a table of per-traffic-type codes taken
 * from string resources. ServiceCommunicationAddress is not stored; it is built from the stored IP
 * and port on each read.
 */
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Installer;
using Minolin.Presentation.Markup;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.DeviceConsole.UI.Installer
{
    /// <summary>
    /// These attributes give the FileSettings base the section name Settings and the serialization
    /// kind it works with.
    /// </summary>
    [Solmevel.IniFile("Settings")]
    [Solmevel.Serialization(Solmevel.SerializationType.Jeson)]
    public class ApplicationSettings : Solmevel.FileSettings
    {
        /// <summary>
        /// Runs on every construction. A template that is already stored is left as it is, so the
        /// defaults below apply only when the ExportTemplate getter returns null.
        /// </summary>
        public ApplicationSettings()
        {
            if (this.ExportTemplate == null)
            {
                // The template is assigned before it is filled, and every later line reaches it
                // again through the ExportTemplate getter.
                this.ExportTemplate = new ExportTemplate();
                // The defaults are the first time format, the last record separator and the field
                // separator whose ID is 1. First with a predicate throws if no separator has ID 1.
                this.ExportTemplate.SelectedTimeFormatType = ExportTemplate.TimeFormatTypes.First();
                this.ExportTemplate.SelectedRecordSeparatorType = ExportTemplate.RecordSeparatorTypes.Last();
                this.ExportTemplate.SelectedFieldSeparatorType = ExportTemplate.FieldSeparatorTypes.First(n => n.ID == 1);
                // The text values start out as the names of the selected entries, so the text and
                // the selection agree.
                this.ExportTemplate.FieldSeparatorText = this.ExportTemplate.SelectedFieldSeparatorType.Name;
                this.ExportTemplate.RecordSeparatorText = this.ExportTemplate.SelectedRecordSeparatorType.Name;
                this.ExportTemplate.TimeFormatText = this.ExportTemplate.SelectedTimeFormatType.Name;
                // Four-digit year, then two-digit month and day, separated by slashes.
                this.ExportTemplate.DateFormatText = "yyyy/MM/dd";
                this.ExportTemplate.Fields = new Solmevel.Presentation.ObservableCollection<Field>();
                // Fields are added in an order that differs from their IDs: 1, 3, 2, 4, 0, 6, 5,
                // 7, 8. Only the personnel code has a width, 10, with '0' as the fill character,
                // and every field is wrapped in double quotes.
                this.ExportTemplate.Fields.Add(new Field()
                {
                    ID = 1,
                    CharCount = 10,
                    FillChar = "0",
                    IsOutput = true,
                    LeftText = "\"",
                    RightText = "\"",
                    LeftToRight = true,
                    IsRemoveEnabled = false,
                    IsFieldNameReadOnly = true,
                    Name = Resources.PersonnelCode
                });

                this.ExportTemplate.Fields.Add(new Field()
                {
                    ID = 3,
                    CharCount = 0,
                    IsOutput = true,
                    LeftText = "\"",
                    RightText = "\"",
                    IsRemoveEnabled = false,
                    IsFieldNameReadOnly = true,
                    Name = Resources.Time
                });
                this.ExportTemplate.Fields.Add(new Field()
                {

                    ID = 2,
                    CharCount = 0,
                    IsOutput = true,
                    LeftText = "\"",
                    RightText = "\"",
                    IsRemoveEnabled = false,
                    IsFieldNameReadOnly = true,
                    Name = Resources.Date
                });

                this.ExportTemplate.Fields.Add(new Field()
                {
                    ID = 4,
                    CharCount = 0,
                    IsOutput = true,
                    LeftText = "\"",
                    RightText = "\"",
                    IsRemoveEnabled = false,
                    IsFieldNameReadOnly = true,
                    Name = Resources.TrafficType
                });
                // This is the only field that can be removed and whose name can be edited; it
                // starts with ID 0 and the literal name 99.
                this.ExportTemplate.Fields.Add(new Field()
                {
                    ID = 0,
                    CharCount = 0,
                    IsOutput = true,
                    LeftText = "\"",
                    RightText = "\"",
                    IsRemoveEnabled = true,
                    IsFieldNameReadOnly = false,
                    Name = "99"
                });
                this.ExportTemplate.Fields.Add(new Field()
                {
                    ID = 6,
                    CharCount = 0,
                    IsOutput = true,
                    LeftText = "\"",
                    RightText = "\"",
                    IsRemoveEnabled = false,
                    IsFieldNameReadOnly = true,
                    Name = Resources.DeviceName
                });
                // From here on IsOutput is not set, so these three fields keep the value Field
                // starts with, unlike the six above that are set to true.
                this.ExportTemplate.Fields.Add(new Field()
                {
                    ID = 5,
                    CharCount = 0,
                    LeftText = "\"",
                    RightText = "\"",
                    IsRemoveEnabled = false,
                    IsFieldNameReadOnly = true,
                    Name = Resources.TrafficCode
                });
                this.ExportTemplate.Fields.Add(new Field()
                {
                    ID = 7,
                    CharCount = 0,
                    LeftText = "\"",
                    RightText = "\"",
                    IsRemoveEnabled = false,
                    IsFieldNameReadOnly = true,
                    Name = Resources.DateAndTime
                });
                this.ExportTemplate.Fields.Add(new Field()
                {
                    ID = 8,
                    CharCount = 0,
                    LeftText = "\"",
                    RightText = "\"",
                    IsRemoveEnabled = false,
                    IsFieldNameReadOnly = true,
                    Name = Resources.DeviceCode
                });
                // CustomTypes and CustomTypesDictionary are filled together, one entry per traffic
                // type, so both end up with the same IDs and default values.
                this.ExportTemplate.CustomTypes = new List<CustomType>();
                // Per-traffic-type default codes: read from HexTrafficTypes as code/ID pairs split on '/'.
                var trafficType = ResourceUtility.CreateNameIDPair(typeof(Resources), "HexTrafficTypes", ExtractType.Custom, '/', 1);
                this.ExportTemplate.CustomTypesDictionary = new Dictionary<int, string>();
                // Names and IDs come from the TrafficTypes resource, and each ID is then looked up
                // among the HexTrafficTypes pairs read above.
                foreach (var item in ResourceUtility.CreateNameIDPair(typeof(Resources), "TrafficTypes", ExtractType.Sequential, '/', 0))
                {
                    // First throws InvalidOperationException when HexTrafficTypes has no pair with
                    // this ID, so every TrafficTypes ID needs a matching entry there.
                    var defaultValue = trafficType.First(n => n.ID == item.ID).Name;
                    this.ExportTemplate.CustomTypes.Add(new CustomType { TrafficTypeName = item.Name, ID = item.ID, DefaultValue = defaultValue });
                    // Dictionary.Add throws ArgumentException on a repeated ID, so TrafficTypes
                    // must not list the same ID twice.
                    this.ExportTemplate.CustomTypesDictionary.Add(item.ID, defaultValue);
                }

            }
        }

        /// <summary>
        /// As in the other stored properties, the getter and setter use the same literal key. If
        /// only one of the two strings changed, reads would miss the values that were written.
        /// </summary>
        public bool IsGregorian
        {
            get
            {
                return this.GetValue<bool>("IsGregorian");
            }
            set
            {
                this.SetValue("IsGregorian", value);
            }
        }


        public string LastUserName
        {
            get
            {
                return this.GetValue<string>("LastUserName");
            }
            set
            {
                this.SetValue("LastUserName", value);
            }
        }

        [Solmevel.Default("127.0.0.1")]
        public Solmevel.IPv4 ServiceCommunicationIP
        {
            get
            {
                return this.GetValue<Solmevel.IPv4>("ServiceCommunicationIP");
            }
            set
            {
                this.SetValue("ServiceCommunicationIP", value);
            }
        }

        /// <summary>
        /// The declared default port is 8889; ushort limits the value to the range 0 through 65535.
        /// </summary>
        [Solmevel.Default(8889)]
        public ushort ServiceCommunicationPort
        {
            get
            {
                return this.GetValue<ushort>("ServiceCommunicationPort");
            }
            set
            {
                this.SetValue("ServiceCommunicationPort", value);
            }
        }


        public string ServiceCommunicationAddress
        {
            get
            {
                return "http://" + this.ServiceCommunicationIP.ToString() + ":" + this.ServiceCommunicationPort.ToString();
            }
        }

        public bool SamePersonnelCodeOverWrite
        {
            get
            {
                return this.GetValue<bool>("SamePersonnelCodeOverWrite");
            }
            set
            {
                this.SetValue("SamePersonnelCodeOverWrite", value);
            }
        }

        /// <summary>
        /// The whole template is kept under one key. The constructor relies on this getter
        /// returning null to decide whether to build the defaults.
        /// </summary>
        public ExportTemplate ExportTemplate
        {
            get
            {
                return this.GetValue<ExportTemplate>("ExportTemplate");
            }
            set
            {
                this.SetValue("ExportTemplate", value);
            }
        }




    }
}
