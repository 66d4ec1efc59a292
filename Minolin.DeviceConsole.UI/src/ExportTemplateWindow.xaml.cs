/*
 * Lets the user edit the shared export template in ApplicationSettings.Instance, binding the
 * window straight to that object. The constructor fills each custom type's display name from the
 * TrafficTypes resource list. It then turns real newline and tab characters in every field's texts
 * into the two-character escapes \n and \t so they can be typed in a one-line cell; DataContext is
 * set only after that, so the grid shows the escaped form. OK reverses the escaping, rebuilds the
 * ID-to-value dictionary and saves, while any other close reloads the settings. Up and Down move
 * the selected field one place.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Minolin.Presentation.Markup;
using Minolin.DeviceConsole.Resource.Properties;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for ExportTemplateWindow.xaml
    /// </summary>
    public partial class ExportTemplateWindow : Window
    {
        public ExportTemplateWindow()
        {
            InitializeComponent();
            foreach (NameIDPair item in ResourceUtility.CreateNameIDPair(typeof(Resources), "TrafficTypes", ExtractType.Sequential, '/', 0))
            {
                // First throws if no custom type has this resource entry's ID, so every entry in
                // the TrafficTypes resource list needs a matching custom type in the template.
                CustomType customType = ApplicationSettings.Instance.ExportTemplate.CustomTypes.First(n => n.ID == item.ID);
                customType.TrafficTypeName = item.Name;
            }
            foreach (Field field in ApplicationSettings.Instance.ExportTemplate.Fields)
            {
                // For example, a RightText of A, a line break, then B is shown as the five
                // characters A\nB; OK turns it back.
                field.RightText = field.RightText.Replace("\n", "\\n").Replace("\t", "\\t");
                field.LeftText = field.LeftText.Replace("\n", "\\n").Replace("\t", "\\t");
            }
            this.DataContext = ApplicationSettings.Instance.ExportTemplate;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Clearing first makes the dictionary a fresh copy of the current list, so a custom
            // type no longer listed leaves no stale entry.
            ApplicationSettings.Instance.ExportTemplate.CustomTypesDictionary.Clear();
            foreach (CustomType customType in ApplicationSettings.Instance.ExportTemplate.CustomTypes)
            {
                // An empty or null custom value falls back to the default, e.g. CustomValue ""
                // with DefaultValue "X" stores "X".
                ApplicationSettings.Instance.ExportTemplate.CustomTypesDictionary.Add(customType.ID, string.IsNullOrEmpty(customType.CustomValue) ? customType.DefaultValue : customType.CustomValue);
            }
            foreach (Field field in ApplicationSettings.Instance.ExportTemplate.Fields)
            {
                // Undoes the constructor's escaping before the save, so the stored texts hold real
                // newlines and tabs; a backslash-n typed by the user also becomes a newline.
                field.RightText = field.RightText.Replace("\\n", "\n").Replace("\\t", "\t");
                field.LeftText = field.LeftText.Replace("\\n", "\n").Replace("\\t", "\t");
            }
            ApplicationSettings.Instance.SaveData();
            // OnClosed reads this value, and true is what stops it from reloading the settings
            // just saved.
            DialogResult = true;
            this.Close();
        }

        private void uxCancel_Click(object sender, RoutedEventArgs e)
        {
            // Leaves DialogResult not true, so OnClosed reloads the settings and drops the bound
            // edits.
            DialogResult = false;
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Bound edits, including the escaped field texts, already changed the shared settings;
            // unless OK saved them, reloading them is what discards those edits (Cancel, or the
            // close box, where DialogResult is not true).
            if (DialogResult != true)
            {
                ApplicationSettings.Instance.LoadData();
            }
        }

        private void uxUpButton_Click(object sender, RoutedEventArgs e)
        {
            // The guard needs a selection below the first row. Removing the item and inserting it
            // one place earlier swaps it with the row above, e.g. index 2 moves to 1 and the old
            // row 1 becomes 2.
            if (this.uxFieldDataGrid.SelectedItem != null && ApplicationSettings.Instance.ExportTemplate.Fields != null && ApplicationSettings.Instance.ExportTemplate.Fields.Count > 1 && this.uxFieldDataGrid.SelectedIndex > 0)
            {
                int selectedIndex = this.uxFieldDataGrid.SelectedIndex;
                Field field = ApplicationSettings.Instance.ExportTemplate.Fields[selectedIndex];
                ApplicationSettings.Instance.ExportTemplate.Fields.RemoveAt(selectedIndex);
                ApplicationSettings.Instance.ExportTemplate.Fields.Insert(selectedIndex-1, field);
                // Setting SelectedIndex to the new position keeps the moved field selected, so
                // repeated clicks keep moving the same field.
                this.uxFieldDataGrid.SelectedIndex = selectedIndex - 1;
            }
        }

        private void uxDownButton_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the Up handler: the last row cannot move down, and the item is reinserted
            // one place later.
            if (this.uxFieldDataGrid.SelectedItem != null && ApplicationSettings.Instance.ExportTemplate.Fields != null && ApplicationSettings.Instance.ExportTemplate.Fields.Count > 1 && this.uxFieldDataGrid.SelectedIndex < (ApplicationSettings.Instance.ExportTemplate.Fields.Count - 1))
            {
                int selectedIndex = this.uxFieldDataGrid.SelectedIndex;
                Field field = ApplicationSettings.Instance.ExportTemplate.Fields[selectedIndex];
                ApplicationSettings.Instance.ExportTemplate.Fields.RemoveAt(selectedIndex);
                ApplicationSettings.Instance.ExportTemplate.Fields.Insert(selectedIndex + 1, field);
                this.uxFieldDataGrid.SelectedIndex = selectedIndex + 1;
            }
        }
    }
}
