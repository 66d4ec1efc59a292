/*
 * Sends a payment amount to a card terminal over a serial port and reads its reply. SendPrice
 * writes the frame from PCPosHelper.GetMessage, reads a reply whose first four characters give the
 * length of the rest, and parses it with PCPosHelper.GetResponse; any exception yields null.
 */
using System.IO.Ports;
using Minolin.Core.ParkingManagement.PlugIn;

namespace Minolin.Core.ParkingManagement.PlugIns.PlugIn.Pos.Top;

[Core.ParkingManagement.PlugIns.PlugIn.PlugIn(Key = "TopCom", Description = "کارتخوان تاپ-سریال")]
[Core.ParkingManagement.PlugIns.PlugIn.PlugInParameter(Key = "com", DefaultValue = "Com5", Description = "شماره درگاه")]
[Core.ParkingManagement.PlugIns.PlugIn.PlugInParameter(Key = "baudRate", DefaultValue = "19200", Description = "نرخ ارسال")]
public class ComPos : IComPosPlugIn
{
    private string _comPort;
    private int _baudRate;
    /// <summary>
    /// Kept across calls; each call closes the previous port before opening a new one.
    /// </summary>
    private SerialPort _serialPort;

    public async Task<PosResponse> SendPrice(string comPort, int baudrate, int amount)
    {
        _baudRate = baudrate;
        _comPort = comPort;
        try
        {
            _serialPort?.Close();
            var msg = PCPosHelper.GetMessage(amount.ToString());
            // Each ReadChar below waits up to 12000 ms; a timeout throws and the call returns
            // null.
            _serialPort = new SerialPort(_comPort, _baudRate, Parity.None, 8, StopBits.One)
            {
                RtsEnable = false,
                DtrEnable = false,
                ReadTimeout = 12000
            };
            _serialPort.Open();
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            await _serialPort.BaseStream.WriteAsync(msg);
            try
            {
                var outMsg = "";
                int readSize = 0;
                while (outMsg.Length < 4)
                {
                    outMsg += (char)_serialPort.ReadChar();
                }
                // Example: prefix 0039 gives readSize 39, so reading stops at 43 characters,
                // prefix included, and all 43 go to GetResponse.
                readSize = Int32.Parse(outMsg.Substring(0, 4));
                while (outMsg.Length < readSize + 4)
                {
                    outMsg += (char)_serialPort.ReadChar();
                }
                _serialPort?.Close();
                return PCPosHelper.GetResponse(outMsg);
            }
            catch (Exception e)
            {
                return null;
            }
        }
        catch (Exception e)
        {
            return null;
        }
    }
}
