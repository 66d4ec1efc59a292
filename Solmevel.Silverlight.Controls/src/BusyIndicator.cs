using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// Covers its area with a message while work runs. Show takes the number of steps (replies)
    /// to wait for; each Hide completes one, and the last one raises OnHiding, whose handler may
    /// cancel, before the cover goes away.
    /// </summary>
    public class BusyIndicator : ContentControl
    {
        public enum FadeType
        {
            Normal,
            DarkDoubleTrippleCircle
        }

        private readonly TextBlock prvMessage;
        private readonly Grid prvCover;

        public event CancellableEventHandler OnHiding;

        public BusyIndicator()
        {
            prvMessage = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, TextWrapping = TextWrapping.Wrap };
            prvCover = new Grid();
            prvCover.Children.Add(prvMessage);
            Content = prvCover;
            Fade = FadeType.Normal;
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Steps still to complete; 0 when hidden.
        /// </summary>
        public int Steps { get; private set; }

        public FadeType Fade
        {
            get { return prvFade; }
            set
            {
                prvFade = value;
                prvCover.Background = new SolidColorBrush(Color.FromArgb(value == FadeType.Normal ? (byte)0x60 : (byte)0xB0, 0, 0, 0));
                prvMessage.Foreground = Brushes.White;
            }
        }
        private FadeType prvFade;

        public void Show(string message)
        {
            Show(message, 1);
        }

        public void Show(string message, FadeType fadeType)
        {
            Fade = fadeType;
            Show(message, 1);
        }

        /// <summary>
        /// Shows the message for a wait of the given kind; a search wait looks like any other.
        /// </summary>
        public void Show(string message, BusyIndicatorState state)
        {
            Show(message, 1);
        }

        public void Show(string message, int steps)
        {
            prvMessage.Text = message;
            Steps = steps;
            Visibility = Visibility.Visible;
        }

        public void Hide()
        {
            if (Steps > 1)
            {
                Steps--;
                return;
            }
            var args = new CancellableEventArgs();
            CancellableEventHandler handler = OnHiding;
            if (handler != null)
                handler(this, args);
            if (args.Cancel)
                return;
            Steps = 0;
            Visibility = Visibility.Collapsed;
        }
    }
}
