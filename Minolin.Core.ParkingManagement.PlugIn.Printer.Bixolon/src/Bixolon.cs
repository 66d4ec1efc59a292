/*
 * Drives a networked receipt printer by writing raw byte commands over TCP, exposing the plug-in
 * key and its IP address and port parameters through attributes. Every printing method builds a
 * byte array and hands it to SendCommand, which opens a fresh connection for each call, so nothing
 * is shared between calls. Text is turned into bytes by CMessageConvert before it is sent.
 */
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Minolin.Core.ParkingManagement.PlugIn.Printer.Bixolon
{
    [PlugIn(Key = "BixolonPrinter", Description = "چاپگر بیکسولون")]
    [PlugInParameter(Key = "ipaddress", Description = "آدرس شبکه", DefaultValue = "127.0.0.1")]
    [PlugInParameter(Key = "port", Description = "شماره درگاه", DefaultValue = "1000")]
    public class Bixolon : IPrinterPlugIn
    {


        /// <summary>
        /// ارسال دستورات به چاپک
        /// </summary>
        public int SendCommand(byte[] array, byte[] receiveBuffer, bool isTransmitStatus, string ipaddress, int port)
        {
            // Holds the count of bytes received; it stays 0 when no receive buffer is given or
            // when connecting or sending fails first.
            int num = 0;

            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    socket.Connect(ipaddress, port);
                    socket.Send(array);
                    // One Receive call fills at most the buffer's length and may return fewer
                    // bytes than the printer sends.
                    if (receiveBuffer != null)
                    {
                        num = socket.Receive(receiveBuffer);
                    }

                    // These two extra sequences go out only after the main command and any reply
                    // have been handled.
                    if (isTransmitStatus)
                    {
                        socket.Send(new byte[]
                        {
                            27,
                            64
                        });
                        socket.Send(new byte[]
                        {
                            29,
                            97,
                            0
                        });
                    }

                    socket.Close();
                    socket.Dispose();
                }
                catch
                {
                    // ignored
                }
            }

            return num;
        }

        /// <summary>
        /// بررسی روشن بودن
        /// </summary>
        public bool IsAlive(string ipaddress, int port)
        {
            Ping ping = new Ping();
            // This Ping.Send overload takes a timeout in milliseconds as its second argument, so
            // with the default port of 1000 the ping waits up to 1000 ms.
            PingReply reply = ping.Send(ipaddress, port);

            if (reply.Status == IPStatus.Success)
            {
                return true;
            }
            else
            { return false; }
        }


        /// <summary>
        /// چاپ متن
        /// </summary>
        public void Print(string text, bool lfcr, bool hasLogo, string ipaddress, int port)
        {
            if (lfcr)
            {
                // Splitting only on '\n' leaves any '\r' at the end of each line. A trailing
                // newline yields an empty last line, which still gets its own LF.
                var lines = text.Split('\n');
                List<byte> stream = new List<byte>();
                if (hasLogo)
                {
                    stream.AddRange(new byte[] { 0x1C, 0x70, 0x01, 0x00 }); // logo
                }
                foreach (var line in lines)
                {
                    stream.AddRange(CMessageConvert.ConvertWinMessageToByte(line));
                    stream.Add(10);//LF
                }
                stream.AddRange(new byte[] { 0x1D, 0x56, 0x41, 0x00 });//cut
                // The whole job (logo, lines, cut) goes out over a single connection.
                this.SendCommand(stream.ToArray(), null, false, ipaddress, port);
            }
            else
            {
                var sta = CMessageConvert.ConvertWinMessageToByte(text);
                // Here the text and the line feed use two separate connections, and no cut is
                // sent.
                this.SendCommand(CMessageConvert.ConvertWinMessageToByte(text), null, false, ipaddress, port);
                this.LineFeed(ipaddress, port);
            }
        }

        /// <summary>
        /// خط زدن
        /// </summary>
        public void LineFeed(string ipaddress, int port)
        {
            byte[] command = new byte[] { 10 };
            this.SendCommand(command, null, false, ipaddress, port);
        }

        /// <summary>
        /// چاپ تصویر
        /// </summary>
        public void PrintLogo(string ipaddress, int port)
        {
            // Begins with the same four bytes that Print marks as the logo sequence, followed by
            // one more byte.
            byte[] command = new byte[] { 0x1C, 0x70, 0x01, 0x00 , 0x30};
            this.SendCommand(command, null, false, ipaddress, port);
        }
    }
}
