/*
 * Adds a file's FileInfo and FileVersionInfo to the UpdateFileUI data it inherits.
 */
using Minolin.DeviceConsole.ClientSocket;
using System.Diagnostics;
using System.IO;

namespace Minolin.DeviceConsole.Service
{
    internal class UpdateFileUIInfo : UpdateFileUI
    {
        public FileInfo FileInfo { get; set; }
        public FileVersionInfo FileVersionInfo { get; set; }
    }
}
