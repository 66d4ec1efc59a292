// Stand-in for the Silverlight System.Windows.Controls.OpenFileDialog; WPF's
// Microsoft.Win32.OpenFileDialog asks for the file, and the chosen file is given as a FileInfo.
using System.IO;
using System.Linq;

namespace System.Windows.Controls
{
    public sealed class OpenFileDialog
    {
        public string Filter { get; set; }
        public int FilterIndex { get; set; }
        public bool Multiselect { get; set; }
        public FileInfo File { get { return Files == null ? null : Files.FirstOrDefault(); } }
        public FileInfo[] Files { get; private set; }

        public bool? ShowDialog()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = Filter ?? string.Empty, Multiselect = Multiselect };
            if (FilterIndex > 0)
                dialog.FilterIndex = FilterIndex;
            bool? result = dialog.ShowDialog();
            Files = result == true ? dialog.FileNames.Select(n => new FileInfo(n)).ToArray() : null;
            return result;
        }
    }
}
