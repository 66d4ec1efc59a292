using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// A combo box whose items carry check boxes. SelectedItems holds the checked items, and each
    /// check or uncheck raises SelectedItemsChanged with that item.
    /// </summary>
    public class CheckedComboBox : ComboBox
    {
        private readonly ObservableCollection<object> prvSelectedItems = new ObservableCollection<object>();

        public event SelectedItemsChangedEventHandler SelectedItemsChanged;

        public ObservableCollection<object> SelectedItems
        {
            get { return prvSelectedItems; }
        }

        protected override void OnDisplayMemberPathChanged(string oldDisplayMemberPath, string newDisplayMemberPath)
        {
            base.OnDisplayMemberPathChanged(oldDisplayMemberPath, newDisplayMemberPath);
            // The check box template takes over showing the member (a combo box cannot have both),
            // so the path goes into the template's binding and the property is cleared again.
            if (newDisplayMemberPath == null)
                return;
            var checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetBinding(ContentControl.ContentProperty, new Binding(newDisplayMemberPath));
            checkBox.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(OnItemToggled));
            checkBox.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(OnItemToggled));
            ClearValue(DisplayMemberPathProperty);
            ItemTemplate = new DataTemplate { VisualTree = checkBox };
        }

        private void OnItemToggled(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            object item = checkBox.DataContext;
            if (checkBox.IsChecked == true)
                prvSelectedItems.Add(item);
            else
                prvSelectedItems.Remove(item);
            SelectedItemsChangedEventHandler handler = SelectedItemsChanged;
            if (handler != null)
                handler(this, new SelectedItemsChangedEventArgs(item));
        }
    }
}
