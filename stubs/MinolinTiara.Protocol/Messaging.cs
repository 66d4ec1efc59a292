// Stand-in for the message options and the log-file decryption of the maker's Tiara protocol
// library. The stand-in holds no key: it reports every log file as not decryptable, and the
// caller then reads the file as plain text.
using System.IO;
using System.Threading.Tasks;

namespace MinolinTiara.Protocol.Messaging.Tiara_V1
{
    public enum RemoteHardwareOption : byte
    {
        Stop = 0,
        Capture = 1,
    }
}

namespace MinolinTiara.Protocol.Log
{
    public class TiaraEncryptionManager
    {
        public static TiaraEncryptionManager Instance { get; } = new TiaraEncryptionManager();

        public Task<bool> DecryptLogStreamAsync(Stream source, Stream destination)
        {
            return Task.FromResult(false);
        }
    }
}
