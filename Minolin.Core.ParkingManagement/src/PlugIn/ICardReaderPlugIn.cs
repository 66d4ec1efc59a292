/*
 * Contract for a device opened on a serial port, by default 9600 baud, 8 data bits, stop bits 1
 * and parity 0, that raises ReceiveData; type ID 2.
 */
using System;

namespace Minolin.Core.ParkingManagement.PlugIn
{
    public interface ICardReaderPlugIn
    {
        void Open(long deviceID, string comPort, int baudRate = 9600, int dataBits = 8, byte stopBits = 1, byte parity = 0);
        event EventHandler<Tuple<long, string>> ReceiveData;
        byte TypeID { get { return 2; } }
    }
}
