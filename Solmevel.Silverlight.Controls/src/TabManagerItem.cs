/*
 * A tab for TabManager whose header shows a 16 by 16 icon, a title label and a cross-shaped close
 * button, in that order. Title and Icon read and write those header parts directly, which is how
 * TabManager finds tabs by title. Clicking the close button notifies the page if it supports
 * ISolmevelUserControl and removes the tab. If the tab was selected, it then reselects the
 * manager's PreLastSelected tab when that tab is still present. The home tab gets a disabled close
 * button and the shared home icon.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Solmevel.Silverlight.Controls
{
    public class TabManagerItem : TabItem
    {
        /// <summary>
        /// One image shared by every home tab, created once in the static constructor with no
        /// source set.
        /// </summary>
        private static readonly BitmapImage prvHomeIcon;

        TextBlock prvTitleLabel;
        Image prvIcon;
        bool prvIsHome;
        ISolmevelUserControl prvMinolinUserControl;

        static TabManagerItem()
        {
            prvHomeIcon = new BitmapImage();
        }

        internal TabManagerItem(UserControl page, BitmapSource icon, string title)
            : this(page, icon, title, false)
        {
        }

        internal TabManagerItem(UserControl page, BitmapSource icon, string title, bool isHome)
            : base()
        {
            // Pages that do not implement ISolmevelUserControl get no closing notification.
            prvMinolinUserControl = page as ISolmevelUserControl;

            StackPanel stcHeader = new StackPanel();
            stcHeader.Orientation = Orientation.Horizontal;

            Solmevel.Silverlight.Controls.ShapedButtons.CrossButton bb = new Solmevel.Silverlight.Controls.ShapedButtons.CrossButton();
            // Disabling the button keeps the home tab from being closed from its header.
            if (isHome)
                bb.IsEnabled = false;

            prvTitleLabel = new TextBlock();
            prvTitleLabel.Text = title;
            prvTitleLabel.Margin = new Thickness(4, 0, 8, 0);

            prvIcon = new Image();
            prvIcon.Width = 16;
            prvIcon.Height = 16;
            if (isHome)
            {
                // For the home tab the icon argument is ignored.
                prvIcon.Source = prvHomeIcon;
            }
            else
            {
                prvIcon.Source = icon;
            }

            stcHeader.Children.Add(prvIcon);
            stcHeader.Children.Add(prvTitleLabel);
            stcHeader.Children.Add(bb);

            Header = stcHeader;
            Content = page;

            bb.Click += bb_Click;
            prvIsHome = isHome;
        }

        void bb_Click(object sender, RoutedEventArgs e)
        {
            TabManager manager = this.Parent as TabManager;

            if (manager == null)
                return;

            if (prvIsHome) //not effective because close button could not be opend.
                return;

            if (prvMinolinUserControl != null)
            {
                prvMinolinUserControl.OnClosing();
            }

            // Read before removal, since afterwards this tab is no longer in the manager.
            bool wasSelected = manager.SelectedItem == this;
            manager.Items.Remove(this);

            // Reselects the earlier tab only when it is not this tab and is still present;
            // otherwise the control's own choice stands.
            if (wasSelected && manager.PreLastSelected != this && manager.Items.Contains(manager.PreLastSelected))
                manager.SelectedItem = manager.PreLastSelected;
        }

        [Browsable(false)]
        public string Title
        {
            get
            {
                return prvTitleLabel.Text;
            }
            set
            {
                prvTitleLabel.Text = value;
            }
        }

        [Browsable(false)]
        public bool IsHome
        {
            get
            {
                return prvIsHome;
            }
        }

        public BitmapImage Icon
        {
            get
            {
                // Casts Source back to BitmapImage, the type that TabManager passes in.
                return (BitmapImage)prvIcon.Source;
            }
            set
            {
                prvIcon.Source = value;
            }
        }
    }
}
