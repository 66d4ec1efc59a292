/*
 * Holds the state of a file update run: the new and changed files, the current file and part
 * index, an open temporary FileStream, a base path and two flags.
 */
using System.Collections.Generic;
using System.IO;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    public class UpdateFileState
    {
        public List<UpdateFileUI> NewFiles { get; set; }

        public List<UpdateFileUI> UpdateFiles { get; set; }

        public int CurrentPart { get; set; }

        public UpdateFileUI CurrentFile { get; set; }

        public FileStream TemporaryFile { get; set; }

        public string BasePath { get; set; }

        public bool IsIncludeUpdateFile { get; set; }

        public bool IsRunCopy { get; set; }
    }
}
