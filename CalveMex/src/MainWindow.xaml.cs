using System.Windows;

namespace CalveMex
{
    /// <summary>
    /// The window that App.xaml starts (StartupUri); the app declares no content for it.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
