/*
 * A tab control that always holds a fixed home tab and opens further pages as tabs keyed by their
 * titles. AddTab selects an existing tab with the same title instead of adding a duplicate.
 * Lookup, selection and closing all act on the first tab whose title matches. The last two
 * deselected tabs are kept in LastSelected and PreLastSelected, and the close button in
 * TabManagerItem uses them to choose which tab to reselect. Header font properties write to every
 * current tab and read back from the home tab. HomeContent is the XAML content property, so
 * content placed inside the control in markup goes into the home tab.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Markup;

namespace Solmevel.Silverlight.Controls
{
    [ContentProperty("HomeContent")]
    public class TabManager : TabControl
    {
        /// <summary>
        /// Created in the constructor and kept for the life of the control; CloseAllPages keeps it
        /// and ClosePage refuses its title.
        /// </summary>
        TabManagerItem prvHome;
        /// <summary>
        /// LastSelected is the tab most recently deselected, and PreLastSelected is the one
        /// deselected before it.
        /// </summary>
        internal TabManagerItem LastSelected;
        internal TabManagerItem PreLastSelected;

        public TabManager()
            : base()
        {
            // The home tab gets no page and no icon; TabManagerItem gives it the shared home icon
            // instead.
            prvHome = new TabManagerItem(null, null, "Home", true);
            Items.Add(prvHome);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs args)
        {
            base.OnSelectionChanged(args);

            // Only the first removed item is recorded, and a selection change that removes nothing
            // leaves both fields as they were.
            if (args.RemovedItems.Count > 0)
            {
                PreLastSelected = LastSelected;
                LastSelected = args.RemovedItems[0] as TabManagerItem;
            }
        }

        public TabManagerItem AddTab(UserControl page, string title)
        {
            // The cast chooses the BitmapImage overload, which adds a tab with no icon.
            return AddTab(page, title, null as BitmapImage);
        }

        public TabManagerItem AddTab(UserControl page, string title, System.IO.Stream icon)
        {
            // The stream is read into the image before the tab exists.
            BitmapImage image = new BitmapImage();
            image.SetSource(icon);
            return AddTab(page, title, image);
        }

        public TabManagerItem AddTab(UserControl page, string title, BitmapImage icon)
        {
            // The cast expects every item to be a TabManagerItem. When the title is already
            // present, the page and icon arguments are ignored: a second AddTab(x, "Orders") only
            // selects the first "Orders" tab and returns it.
            var tab = Items.Cast<TabManagerItem>().FirstOrDefault(n => n.Title == title);
            if (tab != null)
            {
                SelectedItem = tab;
                return tab;
            }
            else
            {
                TabManagerItem item = new TabManagerItem(page, icon, title);
                Items.Add(item);
                SelectedItem = item;

                return item;
            }
        }

        [Browsable(false)]
        public new ItemCollection Items
        {
            get
            {
                return base.Items;
            }
        }

        [Browsable(false)]
        public UserControl this[string title]
        {
            get
            {
                // Unlike SetCurrent, an unknown title is not checked: FirstOrDefault returns null
                // and reading Content throws a NullReferenceException.
                return (UserControl)Items.Cast<TabManagerItem>().FirstOrDefault(n => n.Title == title).Content;
            }
        }

        public T GetPage<T>(string title) where T : UserControl
        {
            // Behaves like the indexer and also throws an InvalidCastException when the page is
            // not a T.
            return (T)Items.Cast<TabManagerItem>().FirstOrDefault(n => n.Title == title).Content;
        }

        public bool SetCurrent(string title)
        {
            TabManagerItem item = Items.Cast<TabManagerItem>().FirstOrDefault(n => n.Title == title);
            if (item != null)
            {
                SelectedItem = item;
            }

            return item != null;
        }

        public bool ClosePage(string title)
        {
            // Compared with the home tab's current title, so renaming the home tab moves this
            // protection with it.
            if (title == HomeTitle)
                return false;

            TabManagerItem item = Items.Cast<TabManagerItem>().FirstOrDefault(n => n.Title == title);

            if (item != null)
            {
                // Unlike the tab's close button, this does not call OnClosing on the page and does
                // not reselect PreLastSelected.
                Items.Remove(item);
            }

            return item != null;
        }

        public void CloseAllPages()
        {
            // The predicate matches every tab except the home tab.
            Items.RemoveBy(n => prvHome != n);
        }

        [Category("Header")]
        public BitmapImage HomeIcon
        {
            get
            {
                return prvHome.Icon;
            }
            set
            {
                prvHome.Icon = value;
            }
        }

        [DefaultValue("Home")]
        [Category("Header")]
        public string HomeTitle
        {
            get
            {
                return prvHome.Title;
            }
            set
            {
                prvHome.Title = value;
            }
        }

        [Category("Header")]
        public new FontFamily HeaderFont
        {
            get
            {
                return prvHome.FontFamily;
            }
            set
            {
                foreach (var tabManItem in Items.Cast<TabManagerItem>())
                {
                    tabManItem.FontFamily = value;
                }
            }
        }

        [Category("Header")]
        public new double HeaderFontSize
        {
            get
            {
                return prvHome.FontSize;
            }
            set
            {
                foreach (var tabManItem in Items.Cast<TabManagerItem>())
                {
                    tabManItem.FontSize = value;
                }
            }
        }

        [Category("Header")]
        public new FontStyle HeaderFontStyle
        {
            get
            {
                return prvHome.FontStyle;
            }
            set
            {
                foreach (var tabManItem in Items.Cast<TabManagerItem>())
                {
                    tabManItem.FontStyle = value;
                }
            }
        }

        [Category("Header")]
        public new FontWeight HeaderFontWeight
        {
            get
            {
                return prvHome.FontWeight;
            }
            set
            {
                foreach (var tabManItem in Items.Cast<TabManagerItem>())
                {
                    tabManItem.FontWeight = value;
                }
            }
        }

        [Browsable(false)]
        public new object HomeContent
        {
            get
            {
                return prvHome.Content;
            }
            set
            {
                prvHome.Content = value;
            }
        }
    }
}
