/*
 * Hosts a tab control whose tabs are built from a header string and a content control, kept in an
 * observable collection that serves as the tab control's ItemsSource. A tab's close command fires
 * the item's OnClick, and the manager handles it by removing the item when it is closable. Each
 * single-item removal raises OnTabItemRemoved with the removed tab's header. Loaded and Unloaded
 * register the manager in a static list, so the CloseTab extension on any Control can remove the
 * tab holding that control from every loaded manager.
 */
using Solmevel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.Presentation.Controls
{
    /// <summary>
    /// Interaction logic for TabManager.xaml
    /// </summary>
    public partial class TabManager : UserControl
    {
        /// <summary>
        /// Raised with the removed tab's header when one item leaves the collection; CloseAll does
        /// not raise it, because Clear reports a Reset rather than a Remove.
        /// </summary>
        public event TabItemRemovedEventHandler OnTabItemRemoved;
        /// <summary>
        /// Tab data in display order; it is bound as ItemsSource in the constructor, so adding,
        /// removing or clearing here updates the visible tabs.
        /// </summary>
        readonly ObservableCollection<ContentItem> prvItems;
        public TabManager()
        {
            prvItems = new ObservableCollection<ContentItem>();
            this.prvItems.CollectionChanged += PrvItems_CollectionChanged;
            InitializeComponent();
            this.Loaded += TabControl_Loaded;
            this.Unloaded += TabControl_Unloaded;
            this.uxTabControl.ItemsSource = prvItems;
        }

        private void PrvItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    // A Remove from ObservableCollection reports a single item, so only the first
                    // old item is read.
                    ContentItem Item = (e.OldItems[0] as ContentItem);
                    OnTabItemRemoved?.Invoke(this,new TabRemovedEventArgs(Item.HeaderString));
                }
            }
        }

        private void TabControl_Unloaded(object sender, RoutedEventArgs e)
        {
            TabControlHelper.TabManagers.Remove(this);
        }

        /// <summary>
        /// Only loaded managers are in TabControlHelper's list, so Control.CloseTab reaches only
        /// tabs of managers that are currently loaded.
        /// </summary>
        private void TabControl_Loaded(object sender, RoutedEventArgs e)
        {
            TabControlHelper.TabManagers.Add(this);
        }

        /// <summary>
        /// Adds a tab and selects it. The content instance must be unique across tabs because
        /// CloseTab finds tabs by content reference, so adding the same instance a second time
        /// throws InvalidOperationException.
        /// </summary>
        public void AddTab(string headerString, Control content, bool iscanclosetab = true)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            if (headerString == null)
            {
                throw new ArgumentNullException("headerString");
            }
            if (headerString == "")
            {
                throw new ArgumentNullException("headerString must be non empty");
            }

            if (prvItems.Any(n => n.HeaderString == headerString))
            {
                ContentItem conItem = prvItems.First(n => n.HeaderString == headerString);
                conItem.FireOnclick();
            }

            if (prvItems.Any(n => n.Content == content))
            {
                throw new InvalidOperationException("content instance must be unique");
            }
            var item = new ContentItem { HeaderString = headerString, Content = content, CanCloseTab = iscanclosetab };
            // Close-button clicks come back through c_OnClick, which removes the tab only if it is
            // closable.
            item.OnClick += this.c_OnClick;
            prvItems.Add(item);
            this.uxTabControl.SelectedItem = item;
        }

        /// <summary>
        /// Called on each loaded manager by TabControlHelper.CloseTab; it removes the matching tab
        /// regardless of CanCloseTab and ignores a control that is not hosted here.
        /// </summary>
        internal void CloseTab(Control control)
        {
            var item = prvItems.FirstOrDefault(n => n.Content == control);
            if (item != null)
            {
                this.prvItems.Remove(item);
            }
        }

        private void c_OnClick(ContentItem obj)
        {
            if (obj.CanCloseTab)
            {
                this.prvItems.Remove(obj);
            }
        }

        /// <summary>
        /// Removes the first tab with this header, ignoring CanCloseTab; an unknown header does
        /// nothing.
        /// </summary>
        public void RemoveTab(string headerString)
        {
            var item = prvItems.FirstOrDefault(n => n.HeaderString == headerString);
            if (item != null)
            {
                this.prvItems.Remove(item);
            }
        }

        public void CloseAll()
        {
            prvItems.Clear();
        }

        /// <summary>
        /// Returns false and leaves the selection unchanged when no tab has this header.
        /// </summary>
        public bool SetFocusTab(string headerString)
        {
            if (prvItems.Any(n => n.HeaderString == headerString))
            {
                var item = prvItems.First(n => n.HeaderString == headerString);
                this.uxTabControl.SelectedItem = item;
                return true;
            }
            return false;
        }
        public string GetFocusTabName()
        {
            // Returns null when nothing is selected.
            if (this.uxTabControl.SelectedItem is ContentItem selCI)
            {
                return selCI.HeaderString;
            }

            return null;
        }

        public int TabCount => prvItems.Count;

        public List<string> GetTabHeaderString()
        {
            return this.prvItems.Select(n => n.HeaderString).ToList();
        }
    }

    public delegate void TabItemRemovedEventHandler(TabManager sender, TabRemovedEventArgs args);
    public class TabRemovedEventArgs : EventArgs
    {
        public TabRemovedEventArgs(string headerName)
        {
            TabHeaderName = headerName;
        }
        public string TabHeaderName { get; private set; }
    }

    /// <summary>
    /// Per-tab view model. Each property is stored by name through the DataEntity base's GetValue
    /// and SetValue, and ButtonHandler gives the template a command that fires OnClick.
    /// </summary>
    class ContentItem : DataEntity
    {
        public string HeaderString
        {
            get { return GetValue<string>("HeaderString"); }
            set { SetValue<string>("HeaderString", value); }
        }
        public Control Content
        {
            get { return GetValue<Control>("Content"); }
            set { SetValue<Control>("Content", value); }
        }
        public ICommand ButtonHandler
        {
            get { return GetValue<ICommand>("ButtonHandler"); }
            private set { SetValue<ICommand>("ButtonHandler", value); }
        }
        public ContentItem()
        {
            ButtonHandler = new ButtonHandler(this);
        }

        public event Action<ContentItem> OnClick;

        internal void FireOnclick()
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }

        public bool CanCloseTab
        {
            get { return GetValue<bool>("CanCloseTab"); }
            set { SetValue<bool>("CanCloseTab", value); }
        }
    }
    /// <summary>
    /// Command behind a tab's close button: it is always executable, never raises CanExecuteChanged
    /// because its accessors discard handlers, and Execute only forwards to the owning item's
    /// FireOnclick.
    /// </summary>
    class ButtonHandler : ICommand
    {
        ContentItem prvParent;
        public ButtonHandler(ContentItem parent)
        {
            this.prvParent = parent;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            this.prvParent.FireOnclick();
        }
    }

    /// <summary>
    /// Extension entry point for content that closes its own tab: it asks every registered manager
    /// to close the tab holding this control.
    /// </summary>
    public static class TabControlHelper
    {
        public static void CloseTab(this Control control)
        {
            TabManagers.ForEach(n => n.CloseTab(control));
        }
        internal static readonly List<TabManager> TabManagers = new List<TabManager>();
    }
}
