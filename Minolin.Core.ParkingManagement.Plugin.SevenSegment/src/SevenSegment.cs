/*
 * Builds binary frames of a fixed layout and sends each one as a single UDP datagram to port 1000
 * of a device at the given address. Both public methods first call Header to fill a 20-byte prefix
 * and then write a payload after it. They then patch the payload length into the last two prefix
 * bytes before sending. SendValue carries six characters, and SetVariables carries new network
 * settings. No state is kept between calls, and each call creates its own UdpClient.
 */
using Minolin.Core.ParkingManagement.PlugIn;
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using System.Net.Sockets;

namespace Minolin.Core.ParkingManagement.Plugin.SevenSegment;


[PlugIn(Key = "SevenSegment",
        Description = "نمایشگر مبلغ")]

[PlugInParameter(Key = "ipaddress",
    Description = "آدرس شبکه",
    DefaultValue = "127.0.0.1")]

public class SevenSegment : ISevenSegmentPlugIn
{
    /// <summary>
    /// Writes the values 0 to 8 into bytes 0 to 8 and the command into byte 9, then writes param1
    /// and param2 big-endian at bytes 14-15 and 16-17. Bytes 18-19 stay zero for the caller's
    /// payload length, and the return value 20 is the prefix size.
    /// </summary>
    int Header(ref byte[] ba, Byte command, int param1, int param2)
    {
        for (byte i = 0; i < 9; i++) ba[i] = i;
        ba[9] = command;
        ba[10] = Convert.ToByte(0);
        ba[11] = Convert.ToByte(0);
        ba[12] = Convert.ToByte(0);
        ba[13] = Convert.ToByte(0);
        // For example, param1 = 1000 gives bytes 3 and 232.
        ba[14] = Convert.ToByte(param1 / 256);
        ba[15] = Convert.ToByte(param1 % 256);
        ba[16] = Convert.ToByte(param2 / 256);
        ba[17] = Convert.ToByte(param2 % 256);
        ba[18] = 0x00;
        ba[19] = 0x00;

        return (20);
    }

    public void SendValue(string deviceIP, string value)
    {
        // A longer string is not cut, so only its first six characters are sent.
        value = value.PadLeft(6,' ');
        UdpClient udpclient = new(deviceIP, 1000);
        byte[] ba = new byte[50];
        int len = Header(ref ba, 4, 0, 0); // Command 4 = Set
        int st = len;

        // Characters are written last-first, so "  1234" goes out as '4','3','2','1',' ',' '. Each
        // char is cast to a byte, which keeps only its low eight bits.
        ba[st++] = (byte)value[5];
        ba[st++] = (byte)value[4];
        ba[st++] = (byte)value[3];
        ba[st++] = (byte)value[2];
        ba[st++] = (byte)value[1];
        ba[st++] = (byte)value[0];

        // st is now 6, so bytes 18-19 become 0 and 6, and the 26 bytes sent are the prefix plus
        // this payload.
        st -= len;
        ba[len - 2] = Convert.ToByte(st / 256);
        ba[len - 1] = Convert.ToByte(st % 256);
        udpclient.Send(ba, 26);
    }

    public void SetVariables(string deviceIP, string newIP, string newMASK, string newMAC, string newGateWay)
    {
        byte[] ba = new byte[70];
        int len = Header(ref ba, 2, 0, 0); // Command 2 = Set Parameter
        int st = len;

        // IP Address
        ba[st++] = Convert.ToByte(newIP.Split('.')[0]);
        // Each part must parse as 0-255, and the string needs at least four dot-separated parts;
        // otherwise an exception is thrown before anything is sent.
        ba[st++] = Convert.ToByte(newIP.Split('.')[1]);
        ba[st++] = Convert.ToByte(newIP.Split('.')[2]);
        ba[st++] = Convert.ToByte(newIP.Split('.')[3]);

        // MASK
        ba[st++] = Convert.ToByte(newMASK.Split('.')[0]);
        ba[st++] = Convert.ToByte(newMASK.Split('.')[1]);
        ba[st++] = Convert.ToByte(newMASK.Split('.')[2]);
        ba[st++] = Convert.ToByte(newMASK.Split('.')[3]);

        // MAC
        ba[st++] = Convert.ToByte(newMAC.Split('-')[0], 16);
        ba[st++] = Convert.ToByte(newMAC.Split('-')[1], 16);
        ba[st++] = Convert.ToByte(newMAC.Split('-')[2], 16);
        ba[st++] = Convert.ToByte(newMAC.Split('-')[3], 16);
        ba[st++] = Convert.ToByte(newMAC.Split('-')[4], 16);
        ba[st++] = Convert.ToByte(newMAC.Split('-')[5], 16);

        // 8 bytes device ID - must be blank
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;

        // Device name
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;
        ba[st++] = 0x00;

        // Gateway
        ba[st++] = Convert.ToByte(newGateWay.Split('.')[0]);
        ba[st++] = Convert.ToByte(newGateWay.Split('.')[1]);
        ba[st++] = Convert.ToByte(newGateWay.Split('.')[2]);
        ba[st++] = Convert.ToByte(newGateWay.Split('.')[3]);

        // Protocol Port (Hi)
        ba[st++] = Convert.ToByte(3);

        // Protocol Port (Lo)
        ba[st++] = Convert.ToByte(232); // 3e8 = 1000


        // The payload is 34 bytes (4+4+6+8+6+4+2), so the length bytes become 0 and 34, and 54
        // bytes are sent.
        st -= len;
        ba[len - 2] = Convert.ToByte(st / 256);
        ba[len - 1] = Convert.ToByte(st % 256);
        UdpClient udpclient = new UdpClient(deviceIP, 1000);
        udpclient.Send(ba, len + st);
    }
}
