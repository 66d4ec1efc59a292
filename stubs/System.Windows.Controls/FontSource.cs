// Stand-in for the Silverlight System.Windows.Documents.FontSource (a font read from a stream); it
// keeps the stream it is given.
using System.IO;

namespace System.Windows.Documents
{
    public class FontSource
    {
        public FontSource(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}
