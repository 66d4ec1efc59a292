/*
 * Reads card data from serial ports and reports each complete line together with the device ID it
 * was opened for. Open builds and opens a port, then registers it in the static Ports map with an
 * empty text buffer. Port_ReceiveData adds incoming text to that buffer and raises ReceiveData
 * once a line ending arrives. Dispose closes every registered port.
 */
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Minolin.Core.ParkingManagement.PlugIn.CardReader
{
    /// <summary>
    /// The parameter keys and defaults match Open's optional arguments; parity 0 and stop bits 1
    /// convert to Parity.None and StopBits.One.
    /// </summary>
    [PlugInAttribute(Key = "MinolinCardReader", Description = "دستگاه کارتخوان نمونه")]
    [PlugInParameterAttribute(Key = "com", Description = "شماره درگاه", DefaultValue = "Com4")]
    [PlugInParameterAttribute(Key = "baudRate", Description = "نرخ ارسال", DefaultValue = "9600")]
    [PlugInParameterAttribute(Key = "dataBits", Description = "دیتا بیتس", DefaultValue = "8")]
    [PlugInParameterAttribute(Key = "stopBits", Description = "استاپ بیتس", DefaultValue = "1")]
    [PlugInParameterAttribute(Key = "parity", Description = "پریتی", DefaultValue = "0")]
    public class MinolinCardReader : ICardReaderPlugIn, IDisposable
    {
        #region [ Properties - Private Fields ]

        /// <summary>
        /// سریال های درگاهی
        /// </summary>
        private static Dictionary<SerialPort, Data> Ports = new Dictionary<SerialPort, Data>();

        #endregion [ Properties - Private Fields ]

        #region [ Methods - Public ]

        /// <summary>
        /// Open
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="comPort"></param>
        /// <param name="baudRate"></param>
        /// <param name="dataBits"></param>
        /// <param name="stopBits"></param>
        /// <param name="parity"></param>
        public void Open(long deviceID, string comPort, int baudRate = 9600, int dataBits = 8, byte stopBits = 1, byte parity = 0)
        {
            SerialPort port = new SerialPort(comPort, baudRate, (Parity)parity, dataBits, (StopBits)stopBits);
            // The handler is attached before the port opens, so the first data received already
            // reaches Port_ReceiveData.
            port.DataReceived += new SerialDataReceivedEventHandler(Port_ReceiveData);

            // If Open throws, for example because the port is missing or in use, the exception is
            // swallowed, the port is never added to Ports, and the caller gets no error.
            try
            {
                port.Open();

                // Ports is static, so every instance shares it; each call creates a new
                // SerialPort, so keys never collide.
                Ports?.Add(port, new Data { DeviceID = deviceID, Value = string.Empty });
            }
            catch (Exception)
            {
            }
        }

        #endregion [ Methods - Public ]

        #region [ Methods - Private ]

        /// <summary>
        /// دریافت داده
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="serialDataReceivedEventArgs"></param>
        private void Port_ReceiveData(object sender, SerialDataReceivedEventArgs serialDataReceivedEventArgs)
        {
            SerialPort port = (SerialPort)sender;
            // DataReceived runs on a background thread, so the lock keeps reads and buffer updates
            // for one port in sequence.
            lock (port)
            {
                Data data = Ports[port];
                data.Value += port.ReadExisting();

                // Example: "12" and then "34\r\n" arrive, the buffer becomes "1234\r\n", and
                // "1234" is raised.
                if (data.Value.Contains(Environment.NewLine))
                {
                    ReceiveData?.Invoke(null, Tuple.Create(data.DeviceID, data.Value.Trim()));

                    data.Value = string.Empty;
                }
            }
        }

        #endregion [ Methods - Private ]

        #region [ Events ]

        /// <summary>
        /// Item1 is the device ID given to Open and Item2 is the trimmed card text; the sender is
        /// always null.
        /// </summary>
        public event EventHandler<Tuple<long, string>> ReceiveData;

        #endregion [ Events ]

        #region [ Implements Interface IDisposable ]

        /// <summary>
        /// Free resources
        /// </summary>
        public void Dispose()
        {
            //پاکسازی پورت های باز شده
            foreach (KeyValuePair<SerialPort, Data> port in Ports)
            {
                // This includes ports opened by other instances, because Ports is static.
                port.Key.Close();
                port.Key.Dispose();
            }
        }

        #endregion [ Implements Interface IDisposable ]
    }

    /// <summary>
    /// Data
    /// </summary>
    internal class Data
    {
        /// <summary>
        /// شماره وسیله
        /// </summary>
        public long DeviceID { get; set; }

        /// <summary>
        /// مقدار کارت
        /// </summary>
        public string Value { get; set; }
    }
}
