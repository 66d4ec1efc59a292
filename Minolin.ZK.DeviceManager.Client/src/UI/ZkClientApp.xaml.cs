/*
 * Application class whose constructor only runs InitializeComponent for its XAML.
 */
using System.Windows;

namespace Minolin.ZK.DeviceManager.Client.UI
{
    public partial class ZkClientApp : Application
    {
        public ZkClientApp()
        {
            InitializeComponent();
        }
    }
}
