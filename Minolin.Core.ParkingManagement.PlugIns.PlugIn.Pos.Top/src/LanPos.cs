/*
 * Sends a payment amount to a card terminal over TCP and reads its reply. SendPrice connects
 * afresh on each call, writes the frame from PCPosHelper.GetMessage, collects a reply led by a
 * four-digit length, and parses it with PCPosHelper.GetResponse; any exception returns null.
 */
using System.Net.Sockets;
using System.Text;
using Minolin.Core.ParkingManagement.PlugIn;

namespace Minolin.Core.ParkingManagement.PlugIns.PlugIn.Pos.Top;

[Core.ParkingManagement.PlugIns.PlugIn.PlugIn(Key = "LanPos", Description = "کارتخوان تاپ-شبکه")]
[Core.ParkingManagement.PlugIns.PlugIn.PlugInParameter(Key = "ipaddress", DefaultValue = "127.0.0.1", Description = "آدرس شبکه")]
[Core.ParkingManagement.PlugIns.PlugIn.PlugInParameter(Key = "port", DefaultValue = "1363", Description = "شماره درگاه")]
public class LanPos : ILanPosPlugIn
{
    private TcpClient _tcpClient;

    public async Task<PosResponse> SendPrice(string ip, int port, int amount)
    {
        try
        {
            // Returns null without connecting if the provider cannot supply code page 1252.
            var encoding = System.Text.CodePagesEncodingProvider.Instance.GetEncoding(1252);
            if (encoding == null)
            {
                return null;
            }
            _tcpClient?.Close();
            _tcpClient = new TcpClient();
            await _tcpClient.ConnectAsync(ip, port);
            var msg = PCPosHelper.GetMessage(amount.ToString());
            var stream = _tcpClient.GetStream();
            await stream.WriteAsync(msg);
            var response = new byte[500];
            string textResponce = "";
            int size;

            // A reply can span several reads. The loop stops when the text length reaches 4 plus
            // the prefix value, or when the peer closes.
            while ((size = await stream.ReadAsync(response)) != 0)
            {
                textResponce += System.Text.Encoding.ASCII.GetString(response, 0, size);
                // The length test comes first so Substring is not called before four characters
                // have arrived.
                if (textResponce.Length >= 4 && textResponce.Length >= 4 + Int32.Parse(textResponce.Substring(0, 4)))
                    break;
            }

            // Drops any text past the announced length; a reply shorter than four characters, or
            // than four plus its length, makes Substring throw and the call returns null.
            textResponce = textResponce.Substring(0, 4 + Int32.Parse(textResponce.Substring(0, 4)));
            return PCPosHelper.GetResponse(textResponce);
        }

        catch
        {
            return null;
        }
    }
}
