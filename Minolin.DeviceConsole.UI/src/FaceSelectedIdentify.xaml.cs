/*
 * WPF window whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.UI
{
    public partial class FaceSelectedIdentify : Window
    {
        public FaceSelectedIdentify()
        {
            // Loads the markup-defined layout; skipping it leaves the window empty.
            this.InitializeComponent();
        }
    }
}
