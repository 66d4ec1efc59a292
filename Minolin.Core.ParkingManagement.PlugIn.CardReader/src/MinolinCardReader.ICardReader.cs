/*
 * Opens serial ports for card reader devices and collects incoming text per port in a static map
 * keyed by the port object. When the collected text contains a line break, ReceiveData is raised
 * with the device ID and that text, and the text is then cleared.
 */
using Minolin.Core.ParkingManagement.PlugIn;
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Minolin.Core.ParkingManagement.PlugIn.CardReader
{
    public class MinolinCardReader : ICardReader
    {
        public event EventHandler<Tuple<long, string>> ReceiveData;

        private static Dictionary<SerialPort, Data> Ports = new Dictionary<SerialPort, Data>();

        public void Open(long deviceID, string comPort, int baudRate = 9600, int dataBits = 8, byte stopBits = 1, byte parity = 0)
        {
            var port = new SerialPort(comPort, baudRate, (Parity)parity, dataBits, (StopBits)stopBits);

            port.DataReceived += Port_ReceiveData;

            try
            {
                port.Open();
                // The port is added to the map only after Open succeeds, so a port that fails to
                // open is never looked up.
                Ports?.Add(port, new Data() { DeviceID = deviceID, Value = string.Empty });
            }
            catch (Exception)
            {

            }
        }

        private void Port_ReceiveData(object sender, SerialDataReceivedEventArgs e)
        {
            var port = (SerialPort)sender;
            lock (port)
            {
                var data = Ports[port];
                data.Value = $"{data.Value}{port.ReadExisting()}";
                // For example, reading "12" and then "34" plus a newline raises a single event
                // with "1234" and the newline, because the raised text keeps the line break and
                // anything read after it.
                if (data.Value.Contains(Environment.NewLine))
                {
                    ReceiveData?.Invoke(null, Tuple.Create(data.DeviceID, data.Value));
                    data.Value = string.Empty;
                }
            }
        }
    }
}
