/*
 * Shows a traffic picture in a popup that hides itself after three seconds. SetImage sizes the
 * window from the image and the system caption and border metrics, shows it, and restarts the
 * timer, so each new image gets a fresh three seconds. A timer tick or a null image hides the
 * window. Closing is cancelled and turned into a hide, so one instance can be reused.
 */
using Minolin.DeviceConsole.ClientSocket;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for TrafficPictureWindow.xaml
    /// </summary>
    public partial class TrafficPictuerWindow : Window
    {

        #region Fields
        private DispatcherTimer prvTimer;
        #endregion
        #region Constructor

        public TrafficPictuerWindow()
        {
            this.InitializeComponent();
            prvTimer = new DispatcherTimer();
            prvTimer.Tick += PrvTimer_Tick;
            prvTimer.Interval = new TimeSpan(0, 0, 3);
            // The window starts with zero size until the first image sets real dimensions.
            this.Width = 0;
            this.Height = 0;
            this.Closing += TrafficPictuer_Closing;

        }

      

        #endregion
        #region Method

        private void PrvTimer_Tick(object sender, EventArgs e)
        {
            this.Hide();
            prvTimer.Stop();
        }

        private void TrafficPictuer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            prvTimer.Stop();
            this.Hide();
            e.Cancel = true;
        }

        public void SetImage(BitmapImage image)
        {
            if (image != null)
            {
                // Stop and Start restart the three-second countdown from the latest image.
                prvTimer.Stop();
                prvTimer.Start();
                this.uxImageTraffic.Source = image;
                this.Width = image.Width + System.Windows.Forms.SystemInformation.CaptionHeight + System.Windows.Forms.SystemInformation.BorderSize.Height;
                this.Height = image.Height + System.Windows.Forms.SystemInformation.BorderSize.Width;
                Show();
            }
            else
            {
                this.Hide();
                prvTimer.Stop();
            }
        }
        #endregion
    }
}
