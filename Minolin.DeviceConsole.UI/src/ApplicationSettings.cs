/*
 * Holds the console's persisted options in one shared object that is built and loaded the first
 * time the class is touched. Every property reads and writes through the base class's GetValue and
 * SetValue under a string key equal to its own name, and the Default attributes declare values for
 * some of those keys. ServiceCommunicationAddress is the one computed property: it joins the
 * stored IP and port into an http address, which SliderAlgorithm passes to its ClientSocketClass
 * when it is constructed.
 */
using System;

namespace Minolin.DeviceConsole.UI
{
    [Solmevel.IniFile("Settings")]
    [Solmevel.Serialization(Solmevel.SerializationType.XML)]
    public class ApplicationSettings : Solmevel.FileSettings
    {
        /// <summary>
        /// Shared instance used across the UI; the static constructor creates it and calls LoadData
        /// on it, so it is loaded before any code can read it.
        /// </summary>
        internal static readonly ApplicationSettings Instance;

        static ApplicationSettings()
        {
            Instance = new ApplicationSettings();
            Instance.LoadData();
        }
        public bool IsGregorian
        {
            get
            {
                // The key string in the getter and the setter must stay the same; changing only
                // one makes reads and writes use different entries.
                return this.GetValue<bool>("IsGregorian");
            }
            set
            {
                this.SetValue<bool>("IsGregorian", value);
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
                this.SetValue<string>("LastUserName", value);
            }
        }

        [Solmevel.Default(@"192.168.100.110")]
        public Solmevel.IPv4 ServiceCommunicationIP
        {
            get
            {
                return this.GetValue<Solmevel.IPv4>("ServiceCommunicationIP");
            }
            set
            {
                this.SetValue<Solmevel.IPv4>("ServiceCommunicationIP", value);
            }
        }

        [Solmevel.Default(8889)]
        public UInt16 ServiceCommunicationPort
        {
            get
            {
                return this.GetValue<UInt16>("ServiceCommunicationPort");
            }
            set
            {
                this.SetValue<UInt16>("ServiceCommunicationPort", value);
            }
        }
        public string ServiceCommunicationAddress
        {
            get
            {
                return "http://" + ServiceCommunicationIP.ToString() + ":" + ServiceCommunicationPort.ToString();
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
                this.SetValue<bool>("SamePersonnelCodeOverWrite", value);
            }
        }

        [Solmevel.Default]
        public ExportTemplate ExportTemplate
        {
            get
            {
                return this.GetValue<ExportTemplate>("ExportTemplate");
            }
            set
            {
                this.SetValue<ExportTemplate>("ExportTemplate", value);
            }
        }

        [Solmevel.Default(@"127.0.0.1")]
        public Nullable<Solmevel.IPv4> OnlineTrafficAddress
        {
            get
            {
                // Unlike ServiceCommunicationIP this is nullable, so null is a possible result and
                // callers must check HasValue.
                return this.GetValue<Nullable<Solmevel.IPv4>>("OnlineTrafficAddress");
            }
            set
            {
                this.SetValue<Nullable<Solmevel.IPv4>>("OnlineTrafficAddress", value);
            }
        }


        [Solmevel.Default(80)]
        public Nullable<UInt16> OnlineTrafficPort
        {
            get
            {
                return this.GetValue<Nullable<UInt16>>("OnlineTrafficPort");
            }
            set
            {
                this.SetValue<Nullable<UInt16>>("OnlineTrafficPort", value);
            }
        }
        [Solmevel.Default(100)]
        public int MaxNumberDisplayTraffic
        {
            get
            {
                return this.GetValue<int>("MaxNumberDisplayTraffic");
            }
            set
            {
                this.SetValue<int>("MaxNumberDisplayTraffic", value);
            }
        }
        /// <summary>
        /// Desimal is also the member that CardReaderTypeConverter.ConvertBack returns when it
        /// cannot parse its parameter.
        /// </summary>
        [Solmevel.Default(CardReaderType.Desimal)]
        public CardReaderType CardReaderType
        {
            get
            {
                return this.GetValue<CardReaderType>("CardReaderType");
            }
            set
            {
                this.SetValue<CardReaderType>("CardReaderType", value);
            }
        }


    }
}
