/*
 * Snapshots the clipboard text at construction, so paste handlers read one fixed value and can set
 * Cancel to block the paste.
 */
using System;
using System.Windows.Forms;

namespace Solmevel.Windows.Forms.Controls
{
    public class BeforePasteEventArgs : EventArgs
    {
        public BeforePasteEventArgs()
        {
            ClipBoardHasString = Clipboard.ContainsText();
            ClipBoardString = Clipboard.GetText();
        }

        public String ClipBoardString { get; private set; }
        public Boolean ClipBoardHasString { get; private set; }
        public Boolean Cancel { get; set; }
    }
}
