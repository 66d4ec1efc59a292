/*
 * Builds a WPF settings panel from a SettingInfo at run time and turns the user's send and receive
 * clicks into events. GetXaml writes XAML into an XmlDocument: one GroupBox or Expander per
 * category, recursing into subcategories, with one grid row per setting item made by the Create*
 * helpers. It then parses the text with XamlReader, fills combo box sources and numeric defaults,
 * and makes the class the view's DataContext. Every input control binds to BindingObject by the
 * item's UniqueName, and every action button binds its Command to this object. Execute parses
 * "Send.name" or "Receive.name" from the button and raises OnSendData or OnReceiveData with the
 * matching names and values, while the indexer writes values into BindingObject with change
 * notification and ParseValue converts incoming text per item type.
 */
using Solmevel.Presentation.Controls;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using UserControl = System.Windows.Controls.UserControl;

namespace Minolin.DeviceConsole.UI.SettingProvider
{
    /// <summary>
    /// Acts as its own command: each generated button binds Command to the DataContext, which
    /// GetXaml sets to this instance, so every click lands in Execute. The change events cover the
    /// BindingObject property as a whole rather than single keys.
    /// </summary>
    public class UIProvider : System.Windows.Input.ICommand, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanging
    {
        #region Fields
        /// <summary>
        /// Document the XAML is built in. GetXaml replaces it on each call, and every Create*
        /// helper creates its elements through it, so those helpers work only while GetXaml runs.
        /// </summary>
        private System.Xml.XmlDocument prvDocument;
        #endregion

        #region Properties
        /// <summary>
        /// Source of categories and items; GetXaml, CreateExpander, Execute and ParseValue all
        /// search its SettingItems by CategoryID or UniqueName.
        /// </summary>
        public SettingInfo prvSettingInfo { get; private set; }

        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// Values of the controls keyed by item UniqueName, the target of every BindingObject[name]
        /// binding in the generated XAML. Entries are created while the XAML is built: a fixed 10
        /// for text items, null for numeric and combo items until GetXaml sets defaults, and a bool
        /// for radio items. Entries are not cleared between GetXaml calls; a rebuild overwrites
        /// those for the items it renders. Execute treats any key present here as a bound setting.
        /// </summary>
        public Dictionary<string, object> BindingObject { get; set; }
        #endregion

        #region Const
        /// <summary>
        /// Prefixes of the x:Name of each generated element, with a category ID or item UniqueName
        /// appended. GetXaml finds combo boxes and numeric controls again by the same prefix plus
        /// name, so both sides must stay in step; numeric controls use the text box prefix. Because
        /// the names end up in x:Name, category IDs and UniqueNames must form valid XAML names that
        /// are unique within the view, or parsing fails.
        /// </summary>
        private string GroupBoxDefualtName = "uxDefualtGroupBox";
        private string GridDefualtName = "uxDefualtGrid";
        private string ExpanderDefualtName = "uxDefualtExpander";
        private string StackPanelDefualtName = "uxDefualtStackPanel";
        private string TextBlockDefualtName = "uxDefualtTextBlock";
        private string TextBoxDefualtName = "uxDefualtTextBox";
        private string ComboBoxDefualtName = "uxDefualtComboBox";
        private string ButtonDefualtName = "uxDefualtButton";
        private string RadioButtonDefualtName = "uxDefualtRadioButton";
        private string CheckBoxDefualtName = "uxCheckBoxButton";

        #endregion

        #region Constructor
        /// <summary>
        /// Only records the inputs and starts an empty BindingObject; nothing is built until
        /// GetXaml runs.
        /// </summary>
        public UIProvider(SettingInfo info, int deviceType)
        {
            DeviceTypeID = deviceType;
            this.prvSettingInfo = info;
            BindingObject = new Dictionary<string, object>();
            Minolin.Presentation.Controls.NumericUpDown numericUpDown = new Minolin.Presentation.Controls.NumericUpDown();
            numericUpDown.Value = 0;

        }
        #endregion

        /// <summary>
        /// Returns a new ScrollViewer for the whole SettingInfo. The steps must run in this order:
        /// build the XML, parse it, set combo sources and defaults on the live controls and into
        /// BindingObject, and only then set DataContext, so that when the bindings first read
        /// BindingObject they find the defaults already stored.
        /// </summary>
        public System.Windows.UIElement GetXaml()
        {

            // A fresh document on each call, so the helpers below write into this build only.
            this.prvDocument = new System.Xml.XmlDocument();

            System.Xml.XmlElement scrollView = this.prvDocument.CreateElement("ScrollViewer");
            // App.FlowDirection is written as text; the XAML parser turns it back into a
            // FlowDirection value for the whole panel.
            scrollView.SetAttribute("FlowDirection", App.FlowDirection.ToString());
            System.Xml.XmlElement stackPanel = this.prvDocument.CreateElement("StackPanel");

            // Namespaces are declared as plain attributes because the tree is parsed from text;
            // the p prefix maps the NumericUpDown control and the Convert prefix the converter
            // used by the radio buttons.
            scrollView.SetAttribute("xmlns", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            scrollView.SetAttribute("xmlns:x", "http://schemas.microsoft.com/winfx/2006/xaml");
            scrollView.SetAttribute("xmlns:Convert", "clr-namespace:Solmevel.Presentation.Markup;assembly=Solmevel.Presentation");
            scrollView.SetAttribute("xmlns:p", "clr-namespace:Minolin.Presentation.Controls;assembly=Minolin.Presentation.Controls");

            System.Xml.XmlElement resource = this.prvDocument.CreateElement("ScrollViewer.Resources");
            // Prefixed element names are written with placeholder words (CONVERTOP, DECLAREX, and
            // PALIZNUMBER in CreateNumericUpDown) and turned into the Convert:, x: and p: prefixes
            // by text replacement before parsing. Here that yields a Convert:OppositeConverter
            // resource with x:Key OppositeConverter, which the second radio button of each
            // two-choice item refers to as a StaticResource.
            System.Xml.XmlElement converter = this.prvDocument.CreateElement("CONVERTOPOppositeConverter");

            converter.SetAttribute("DECLAREXKey", "OppositeConverter");
            scrollView.AppendChild(resource);
            resource.AppendChild(converter);

            scrollView.AppendChild(stackPanel);
            this.prvDocument.AppendChild(scrollView);

            // Top-level categories only; CreateExpander recurses into SubCategory itself. Items
            // are placed by CategoryID, so an item whose category is not in this tree gets no
            // control.
            foreach (SettingCategory category in this.prvSettingInfo.SettingCategorys)
            {
                CreateExpander(stackPanel, category);
            }

            // Swaps the placeholders for real prefixes across the whole serialized text, including
            // header and description values, then parses it. The root element is the ScrollViewer,
            // hence the cast.
            System.Windows.Controls.ScrollViewer view = (System.Windows.Controls.ScrollViewer)System.Windows.Markup.XamlReader.Parse(this.prvDocument.InnerXml.Replace("PALIZNUMBER", "p:").Replace("CONVERTOP", "Convert:").Replace("DECLAREX", "x:"));

            // Combo items get their ItemsSource on the live control, since the generated XAML
            // carries only text attributes and cannot hold the SettingValue list.
            IEnumerable<SettingItem> combos = this.prvSettingInfo.SettingItems.Where(n => n.SettingType == SettingType.ComboBox);
            foreach (SettingItem combo in combos)
            {
                System.Windows.Controls.ComboBox comboBox = view.FindName(ComboBoxDefualtName + combo.UniqueName) as System.Windows.Controls.ComboBox;
                comboBox.ItemsSource = combo.SettingValues;
                // The default is applied only when both a default string and a value list exist.
                // It is matched by comparing each value's Value.ToString() with DefaultValue; with
                // no match SelectedItem and the entry become null. For example, values with Value
                // 1 and 2 and DefaultValue "2" select the second one.
                if (!(String.IsNullOrEmpty(combo.DefaultValue) || combo.SettingValues == null))
                {
                    comboBox.SelectedItem = combo.SettingValues.FirstOrDefault(n => n.Value.ToString() == combo.DefaultValue);
                    // Storing the selected object keeps BindingObject and the control equal, so
                    // the SelectedItem binding does not reset the choice to the null stored
                    // earlier when DataContext is set below.
                    this.BindingObject[combo.UniqueName] = comboBox.SelectedItem;
                }
            }

            // Numeric controls were named with the text box prefix in CreateNumericUpDown, so that
            // prefix is used for the lookup here.
            IEnumerable<SettingItem> numbers = this.prvSettingInfo.SettingItems.Where(n => n.SettingType == SettingType.Numeric);
            foreach (SettingItem numeric in numbers)
            {
                Minolin.Presentation.Controls.NumericUpDown numericUpDown = view.FindName(TextBoxDefualtName + numeric.UniqueName) as Minolin.Presentation.Controls.NumericUpDown;
                // The default must parse as an int: "5" sets the control's Value and stores that
                // Value under the item's name, while "5.5" or an empty default leaves the entry
                // null as CreateNumericUpDown left it.
                if (numericUpDown != null && !String.IsNullOrEmpty(numeric.DefaultValue))
                {
                    int i = 0;
                    if (int.TryParse(numeric.DefaultValue, out i))
                    {
                        numericUpDown.Value = i;
                        this.BindingObject[numeric.UniqueName] = numericUpDown.Value;
                    }

                }

            }
            // Set last: the bindings and every button's {Binding} Command resolve against this
            // instance from here on.
            view.DataContext = this;

            return view;
        }

        /// <summary>
        /// Appends one GroupBox (IsData categories) or Expander (others) for the category to node.
        /// Inside it, a Grid gets one auto-height row per item that produced a control, then a row
        /// holding a StackPanel of subcategories built by recursion, then for IsData categories a
        /// row with one shared action button set. A category with no items but with subcategories
        /// holds only the StackPanel; one with neither stays empty.
        /// </summary>
        private void CreateExpander(System.Xml.XmlNode node, SettingCategory category)
        {
            System.Xml.XmlNode group = null;
            if (category.IsData)
            {
                System.Xml.XmlElement xgroup = this.prvDocument.CreateElement("GroupBox");
                xgroup.SetAttribute("Header", category.Description);
                xgroup.SetAttribute("x:Name", String.Format("{0}{1}", this.GroupBoxDefualtName, category.ID));


                group = xgroup;
            }
            else
            {
                System.Xml.XmlElement xgroup = this.prvDocument.CreateElement("Expander");
                xgroup.SetAttribute("Header", category.Description);
                xgroup.SetAttribute("x:Name", String.Format("{0}{1}", this.ExpanderDefualtName, category.ID));

                group = xgroup;
            }

            // Items are matched on CategoryID and keep their order in SettingItems, which becomes
            // their top-to-bottom order in the grid.
            List<SettingItem> items = this.prvSettingInfo.SettingItems.Where(n => n.CategoryID == category.ID).ToList();
            if (items.Count > 0)
            {
                System.Xml.XmlElement xgrid = this.prvDocument.CreateElement("Grid");
                xgrid.SetAttribute("x:Name", String.Format("{0}{1}", this.GridDefualtName, category.ID));
                System.Xml.XmlElement rows = this.prvDocument.CreateElement("Grid.RowDefinitions");

                xgrid.AppendChild(rows);
                int num = 0;
                // For data categories the per-item buttons are suppressed and one shared button
                // set is made instead; its action is the last non-NONE ActionType among the items.
                // With item actions SEND, NONE, RECEIVE, the shared buttons are receive-only.
                ActionType action = ActionType.NONE;
                foreach (SettingItem item in items)
                {
                    if (category.IsData)
                    {
                        if (item.ActionType != ActionType.NONE)
                        {
                            action = item.ActionType;
                        }
                    }
                    // haveButton is the inverse of IsData, so items in an Expander get their own
                    // buttons and items in a GroupBox do not. A null result (an unhandled
                    // SettingType, or a None item without buttons) adds no row and does not
                    // advance num.
                    System.Xml.XmlElement element = (System.Xml.XmlElement)GetNode(item, !category.IsData);
                    if (element != null)
                    {
                        System.Xml.XmlElement row = this.prvDocument.CreateElement("RowDefinition");
                        row.SetAttribute("Height", "auto");
                        rows.AppendChild(row);
                        // num is the next free row; each added child takes the row whose
                        // RowDefinition was just appended, keeping rows and children aligned.
                        element.SetAttribute("Grid.Row", num.ToString());
                        num++;
                        xgrid.AppendChild(element);
                    }

                }

                // Subcategories go after the items in one extra row, each built by this same
                // method into a named StackPanel.
                if (category.SubCategory != null && category.SubCategory.Count > 0)
                {
                    System.Xml.XmlElement row = this.prvDocument.CreateElement("RowDefinition");
                    row.SetAttribute("Height", "auto");
                    rows.AppendChild(row);

                    System.Xml.XmlElement stackPanel = this.prvDocument.CreateElement("StackPanel");
                    stackPanel.SetAttribute("x:Name", String.Format("{0}{1}", this.StackPanelDefualtName, category.ID));
                    foreach (SettingCategory subcat in category.SubCategory)
                    {
                        CreateExpander(stackPanel, subcat);
                    }
                    stackPanel.SetAttribute("Grid.Row", num.ToString());
                    xgrid.AppendChild(stackPanel);
                    num++;
                }

                // The shared button row uses a synthetic item named Category_Data_ plus the
                // category ID, which is not in SettingItems; Execute recognizes that name and acts
                // on every item of the category. Because action is not NONE here, CreateNone
                // returns an element, so the cast result can be given a row.
                if (category.IsData && action != ActionType.NONE)
                {
                    System.Xml.XmlElement row = this.prvDocument.CreateElement("RowDefinition");
                    row.SetAttribute("Height", "auto");
                    rows.AppendChild(row);

                    System.Xml.XmlElement element = (System.Xml.XmlElement)GetNode(new SettingItem()
                    {
                        ActionType = action,
                        SettingType = SettingType.None,
                        CategoryID = category.ID,
                        IsSampleData = false,
                        UniqueName = ("Category_Data_" + category.ID)
                    }, category.IsData);
                    element.SetAttribute("Grid.Row", num.ToString());
                    xgrid.AppendChild(element);
                    num++;

                }

                group.AppendChild(xgrid);
            }
            else if (category.SubCategory != null && category.SubCategory.Count > 0)
            {
                // No items but subcategories: the nested groups go straight into the group without
                // a grid.
                System.Xml.XmlElement stackPanel = this.prvDocument.CreateElement("StackPanel");
                stackPanel.SetAttribute("x:Name", String.Format("{0}{1}", this.StackPanelDefualtName, category.ID));
                foreach (SettingCategory subcat in category.SubCategory)
                {
                    CreateExpander(stackPanel, subcat);
                }
                group.AppendChild(stackPanel);
            }

            if (group != null)
            {
                node.AppendChild(group);
            }
        }

        /// <summary>
        /// Dispatches an item to the builder for its SettingType. Any other type returns null,
        /// which CreateExpander skips.
        /// </summary>
        private System.Xml.XmlNode GetNode(SettingItem item, bool haveButton)
        {
            System.Xml.XmlNode result = null;
            switch (item.SettingType)
            {
                case SettingType.RadioButton:
                    {
                        result = CreateRadioButton(item, haveButton);
                    }
                    break;

                case SettingType.Numeric:
                    {
                        result = CreateNumericUpDown(item, haveButton);
                    }
                    break;
                case SettingType.Text:
                    {
                        result = CreateTextBox(item, haveButton);
                    }
                    break;
                case SettingType.ComboBox:
                    {
                        result = CreateComboBox(item, haveButton);
                    }
                    break;
                case SettingType.None:
                    {
                        result = CreateNone(item, haveButton);
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Always true, so generated buttons are never disabled; CanExecuteChanged is never raised
        /// in this class.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Handles every generated button. The parameter is "Send." or "Receive." followed by a
        /// name, e.g. "Send.Speed" or "Receive.Category_Data_3". The first dot-separated part picks
        /// the direction and the last part is the name, so a name containing a dot is reduced to
        /// its last segment. Non-string parameters and other prefixes do nothing.
        /// </summary>
        public void Execute(object parameter)
        {
            if (parameter is String)
            {
                string key = parameter as String;
                String[] keys = key.Split('.');
                string uniqueName = keys.LastOrDefault();


                if (keys.FirstOrDefault() == "Receive")
                {
                    if (uniqueName != null)
                    {

                        // Receive asks for names, not values: one bound item, every item of a
                        // category, or with the name ALLItems every key in BindingObject. A name
                        // matching none of these raises nothing.
                        if (this.BindingObject.ContainsKey(uniqueName))
                        {
                            EvenReceiveSpecialSettingArgs args = new EvenReceiveSpecialSettingArgs();
                            args.SpecialSettings.Add(uniqueName);

                            OnReceiveData?.Invoke(this, args);
                        }
                        else if (uniqueName.Contains("Category_Data"))
                        {
                            // The category ID is the text after the last underscore and must parse
                            // as an int, or int.Parse throws; "Category_Data_12" gives 12. Every
                            // item of that category is requested, whatever its type.
                            int cat = int.Parse(uniqueName.Split('_').Last());
                            var ars = this.prvSettingInfo.SettingItems.Where(n => n.CategoryID == cat).Select(n => n.UniqueName);
                            EvenReceiveSpecialSettingArgs args = new EvenReceiveSpecialSettingArgs();
                            args.SpecialSettings.AddRange(ars);

                            OnReceiveData?.Invoke(this, args);

                        }
                        else if (uniqueName == "ALLItems")
                        {

                            EvenReceiveSpecialSettingArgs args = new EvenReceiveSpecialSettingArgs();
                            args.SpecialSettings.AddRange(this.BindingObject.Keys);

                            OnReceiveData?.Invoke(this, args);

                        }

                    }
                }
                else if (keys.FirstOrDefault() == "Send")
                {
                    if (uniqueName != null)
                    {

                        // A bound item sends its current value as text: a SettingValue is sent as
                        // its Value, anything else (bool, number, string) through ToString. A null
                        // value sends nothing, so an unset numeric or combo item raises no event.
                        if (this.BindingObject.ContainsKey(uniqueName))
                        {
                            EvenSendSpecialSettingArgs args = new EvenSendSpecialSettingArgs();
                            if (this.BindingObject[uniqueName] != null)
                            {
                                if (this.BindingObject[uniqueName] is SettingValue)
                                {
                                    SettingValue value = this.BindingObject[uniqueName] as SettingValue;

                                    if (!args.SpecialSettings.ContainsKey(uniqueName))
                                    {
                                        args.SpecialSettings.Add(uniqueName, value.Value.ToString());
                                    }
                                    else
                                    {
                                        args.SpecialSettings[uniqueName] = value.Value.ToString();
                                    }
                                    OnSendData?.Invoke(this, args);
                                }
                                else
                                {
                                    if (!args.SpecialSettings.ContainsKey(uniqueName))
                                    {
                                        args.SpecialSettings.Add(uniqueName, this.BindingObject[uniqueName].ToString());

                                    }
                                    else
                                    {
                                        args.SpecialSettings[uniqueName] = this.BindingObject[uniqueName].ToString();

                                    }
                                    OnSendData?.Invoke(this, args);
                                }
                            }
                        }
                        else
                        {

                            // An unbound item of type None is an action-only item: its name is
                            // sent with a null value.
                            SettingItem item = this.prvSettingInfo.SettingItems.FirstOrDefault(n => n.UniqueName == uniqueName);
                            if (item != null && item.SettingType == SettingType.None)
                            {
                                EvenSendSpecialSettingArgs args = new EvenSendSpecialSettingArgs();
                                if (!args.SpecialSettings.ContainsKey(uniqueName))
                                {
                                    args.SpecialSettings.Add(uniqueName, null);
                                }
                                else
                                {
                                    args.SpecialSettings[uniqueName] = null;
                                }
                                OnSendData?.Invoke(this, args);
                            }
                            else if (uniqueName.Contains("Category_Data"))
                            {
                                EvenSendSpecialSettingArgs args = new EvenSendSpecialSettingArgs();

                                // Sends, in one event, each item of the category that has a
                                // non-null bound value, converted as for a single item. Items
                                // without an entry in BindingObject, such as None items, are left
                                // out.
                                int cat = int.Parse(uniqueName.Split('_').Last());
                                var ars = this.prvSettingInfo.SettingItems.Where(n => n.CategoryID == cat).Select(n => n.UniqueName);
                                foreach (string s in ars)
                                {
                                    if (!this.BindingObject.ContainsKey(s) || this.BindingObject[s] == null) continue;
                                    if (this.BindingObject[s] is SettingValue)
                                    {
                                        if (!args.SpecialSettings.ContainsKey(uniqueName))
                                        {
                                            args.SpecialSettings.Add(s, (this.BindingObject[s] as SettingValue).Value.ToString());
                                        }
                                        else
                                        {
                                            args.SpecialSettings[uniqueName] = (this.BindingObject[s] as SettingValue).Value.ToString();
                                        }
                                    }
                                    else
                                    {
                                        if (!args.SpecialSettings.ContainsKey(uniqueName))
                                        {
                                            args.SpecialSettings.Add(s, this.BindingObject[s].ToString());
                                        }
                                        else
                                        {
                                            args.SpecialSettings[uniqueName] = this.BindingObject[s].ToString();
                                        }
                                    }
                                }
                                OnSendData?.Invoke(this, args);

                            }
                            else if (uniqueName == "ALLItems")
                            {
                                // Every bound item that holds a value is sent, each by its own
                                // name, as the category send does.
                                EvenSendSpecialSettingArgs args = new EvenSendSpecialSettingArgs();
                                foreach (string s in this.BindingObject.Keys)
                                {
                                    if (this.BindingObject[s] == null) continue;
                                    args.SpecialSettings.Add(s, this.BindingObject[s] is SettingValue ? (this.BindingObject[s] as SettingValue).Value.ToString() : this.BindingObject[s].ToString());
                                }
                                OnSendData?.Invoke(this, args);

                            }

                        }

                    }
                }

            }
        }
        /// <summary>
        /// Builds the action buttons for an item as a right-aligned horizontal StackPanel spanning
        /// three columns at the given grid row, or returns null for ActionType NONE. SEND gives a
        /// send button, RECEIVE a receive button, SYNC both, send first. Each button binds Command
        /// to the DataContext and carries "Send." or "Receive." plus the UniqueName as
        /// CommandParameter, the form Execute parses.
        /// </summary>
        private System.Xml.XmlNode CreateButton(SettingItem settingItem, int row)
        {
            if (settingItem.ActionType != ActionType.NONE)
            {
                System.Xml.XmlElement stackPanel = this.prvDocument.CreateElement("StackPanel");
                stackPanel.SetAttribute("Orientation", "Horizontal");
                stackPanel.SetAttribute("Grid.ColumnSpan", "3");
                stackPanel.SetAttribute("Grid.Row", String.Format("{0}", row));
                stackPanel.SetAttribute("HorizontalAlignment", "Right");

                if (settingItem.ActionType == ActionType.SEND || settingItem.ActionType == ActionType.SYNC)
                {
                    System.Xml.XmlElement button = this.prvDocument.CreateElement("Button");
                    button.SetAttribute("x:Name", this.ButtonDefualtName + settingItem.UniqueName + "Send");
                    button.SetAttribute("Command", "{Binding}");
                    button.SetAttribute("Height", "23");
                    // SYNC buttons show the short resource labels at width 75; single-direction
                    // buttons show the item Description at width 150.
                    if (settingItem.ActionType == ActionType.SYNC)
                    {
                        button.SetAttribute("Content", Minolin.DeviceConsole.Resource.Properties.Resources.Send);
                        button.SetAttribute("Width", "75");
                    }
                    else
                    {
                        button.SetAttribute("Content", settingItem.Description);
                        button.SetAttribute("Width", "150");
                    }
                    button.SetAttribute("Margin", "5");
                    button.SetAttribute("CommandParameter", "Send." + settingItem.UniqueName);

                    stackPanel.AppendChild(button);
                }

                if (settingItem.ActionType == ActionType.RECEIVE || settingItem.ActionType == ActionType.SYNC)
                {
                    System.Xml.XmlElement button = this.prvDocument.CreateElement("Button");
                    button.SetAttribute("x:Name", this.ButtonDefualtName + settingItem.UniqueName + "Receive");
                    button.SetAttribute("Command", "{Binding}");
                    button.SetAttribute("Height", "23");
                    if (settingItem.ActionType == ActionType.SYNC)
                    {
                        button.SetAttribute("Content", Minolin.DeviceConsole.Resource.Properties.Resources.Receive);
                        button.SetAttribute("Width", "75");
                    }
                    else
                    {
                        button.SetAttribute("Content", settingItem.Description);
                        button.SetAttribute("Width", "150");
                    }
                    button.SetAttribute("Margin", "5");
                    button.SetAttribute("CommandParameter", "Receive." + settingItem.UniqueName);
                    button.SetAttribute("Grid.Column", "1");

                    stackPanel.AppendChild(button);
                }

                return stackPanel;
            }
            else
                return null;
        }
        /// <summary>
        /// Builds a labelled text input: a two-column Grid with the description in column 0 and a
        /// TextBox in column 1, wrapped in a silver Border when buttons were asked for. If
        /// CreateButton yields buttons they sit in a second row; with ActionType NONE the grid
        /// keeps one row, though the Border is still used.
        /// </summary>
        private System.Xml.XmlNode CreateTextBox(SettingItem settingItem, bool haveButton)
        {
            System.Xml.XmlNode result = null;
            System.Xml.XmlNode button = null;
            System.Xml.XmlElement grid = this.prvDocument.CreateElement("Grid");

            if (haveButton)
            {
                System.Xml.XmlElement border = this.prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");
                border.AppendChild(grid);

                result = border;
            }
            else
            {
                result = grid;
            }

            System.Xml.XmlElement collumDefines = this.prvDocument.CreateElement("Grid.ColumnDefinitions");
            System.Xml.XmlNode rowDefines = null;
            System.Xml.XmlElement collumDefine1 = this.prvDocument.CreateElement("ColumnDefinition");
            System.Xml.XmlElement collumDefine2 = this.prvDocument.CreateElement("ColumnDefinition");
            System.Xml.XmlNode rowDefine1 = null;
            System.Xml.XmlNode rowDefine2 = null;

            grid.SetAttribute("x:Name", this.GridDefualtName + settingItem.UniqueName);
            grid.SetAttribute("Margin", "5");
            grid.AppendChild(collumDefines);

            // CreateButton is given row 1, so the buttons sit under the label and input.
            if (haveButton)
            {
                button = CreateButton(settingItem, 1);
                if (button == null)
                {
                    haveButton = false;
                }
            }

            if (haveButton)
            {
                rowDefines = this.prvDocument.CreateElement("Grid.RowDefinitions");
                rowDefine1 = this.prvDocument.CreateElement("RowDefinition");
                rowDefine2 = this.prvDocument.CreateElement("RowDefinition");
                grid.AppendChild(rowDefines);
                rowDefines.AppendChild(rowDefine1);
                rowDefines.AppendChild(rowDefine2);
            }


            collumDefines.AppendChild(collumDefine1);
            collumDefines.AppendChild(collumDefine2);

            System.Xml.XmlElement text = this.prvDocument.CreateElement("TextBlock");
            text.SetAttribute("Text", settingItem.Description + " :");
            text.SetAttribute("x:Name", this.TextBlockDefualtName + settingItem.UniqueName);
            text.SetAttribute("HorizontalAlignment", "Left");
            text.SetAttribute("VerticalAlignment", "Center");
            text.SetAttribute("Margin", "0,0,5,0");
            text.SetAttribute("TextWrapping", "Wrap");

            System.Xml.XmlElement txtBox = this.prvDocument.CreateElement("TextBox");
            txtBox.SetAttribute("x:Name", this.TextBoxDefualtName + settingItem.UniqueName);
            // The entry is reset to the fixed value 10 on every build, overwriting any earlier
            // value, so the box starts with that text.
            if (!this.BindingObject.ContainsKey(settingItem.UniqueName))
            {
                this.BindingObject.Add(settingItem.UniqueName, 10);
            }
            else
            {
                this.BindingObject[settingItem.UniqueName] = 10;
            }

            // Binds by key into BindingObject; the key is written unquoted inside the indexer
            // path, so a UniqueName containing ] or , would break the path.
            txtBox.SetAttribute("Text", "{Binding Path=BindingObject[" + settingItem.UniqueName + "]}");
            txtBox.SetAttribute("Grid.Column", "1");
            txtBox.SetAttribute("Height", "23");

            grid.AppendChild(text);
            grid.AppendChild(txtBox);
            if (button != null)
            {
                grid.AppendChild(button);
            }

            return result;
        }
        /// <summary>
        /// Same layout as CreateTextBox with a NumericUpDown in column 1. Its element name uses the
        /// PALIZNUMBER placeholder, which GetXaml turns into the p: prefix, and its x:Name uses the
        /// text box prefix that GetXaml searches for when applying defaults.
        /// </summary>
        private System.Xml.XmlNode CreateNumericUpDown(SettingItem settingItem, bool haveButton)
        {
            System.Xml.XmlNode result = null;
            System.Xml.XmlNode button = null;
            System.Xml.XmlElement grid = this.prvDocument.CreateElement("Grid");
            if (haveButton)
            {
                System.Xml.XmlElement border = this.prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");

                border.AppendChild(grid);
                result = border;
            }
            else
            {
                result = grid;
            }

            System.Xml.XmlElement collumDefines = this.prvDocument.CreateElement("Grid.ColumnDefinitions");

            System.Xml.XmlNode rowDefines = null;
            System.Xml.XmlElement collumDefine1 = this.prvDocument.CreateElement("ColumnDefinition");
            System.Xml.XmlElement collumDefine2 = this.prvDocument.CreateElement("ColumnDefinition");
            System.Xml.XmlNode rowDefine1 = null;
            System.Xml.XmlNode rowDefine2 = null;

            grid.SetAttribute("x:Name", this.GridDefualtName + settingItem.UniqueName);
            grid.SetAttribute("Margin", "5");
            grid.AppendChild(collumDefines);

            if (haveButton)
            {
                button = CreateButton(settingItem, 1);
                if (button == null)
                {
                    haveButton = false;
                }
            }

            if (haveButton)
            {
                rowDefines = this.prvDocument.CreateElement("Grid.RowDefinitions");
                rowDefine1 = this.prvDocument.CreateElement("RowDefinition");
                rowDefine2 = this.prvDocument.CreateElement("RowDefinition");
                grid.AppendChild(rowDefines);
                rowDefines.AppendChild(rowDefine1);
                rowDefines.AppendChild(rowDefine2);
            }


            collumDefines.AppendChild(collumDefine1);
            collumDefines.AppendChild(collumDefine2);

            System.Xml.XmlElement text = this.prvDocument.CreateElement("TextBlock");
            text.SetAttribute("Text", settingItem.Description + " :");
            text.SetAttribute("x:Name", this.TextBlockDefualtName + settingItem.UniqueName);
            text.SetAttribute("HorizontalAlignment", "Left");
            text.SetAttribute("VerticalAlignment", "Center");
            text.SetAttribute("Margin", "0,0,5,0");
            text.SetAttribute("TextWrapping", "Wrap");

            System.Xml.XmlElement numericUpDown = this.prvDocument.CreateElement("PALIZNUMBERNumericUpDown");
            numericUpDown.SetAttribute("x:Name", this.TextBoxDefualtName + settingItem.UniqueName);

            // Starts as null; GetXaml later stores the parsed int default, if there is one.
            if (!this.BindingObject.ContainsKey(settingItem.UniqueName))
            {
                this.BindingObject.Add(settingItem.UniqueName, null);
            }
            else
            {
                this.BindingObject[settingItem.UniqueName] = null;
            }
            numericUpDown.SetAttribute("Value", "{Binding Path=BindingObject[" + settingItem.UniqueName + "]}");
            numericUpDown.SetAttribute("Grid.Column", "1");
            numericUpDown.SetAttribute("Height", "23");

            // Missing bounds fall back to the full int range, so MinValue and MaxValue are always
            // written.
            if (settingItem.MaxValue.HasValue)
            {
                numericUpDown.SetAttribute("MaxValue", settingItem.MaxValue.Value.ToString());
            }
            else
            {
                numericUpDown.SetAttribute("MaxValue", int.MaxValue.ToString());
            }
            if (settingItem.MinValue.HasValue)
            {
                numericUpDown.SetAttribute("MinValue", settingItem.MinValue.Value.ToString());
            }
            else
            {
                numericUpDown.SetAttribute("MinValue", int.MinValue.ToString());
            }

            grid.AppendChild(text);
            grid.AppendChild(numericUpDown);
            if (button != null)
            {
                grid.AppendChild(button);
            }

            return result;
        }
        /// <summary>
        /// Same layout as CreateTextBox with a ComboBox in column 1. Entries show their
        /// Description; the list itself is set in GetXaml after parsing.
        /// </summary>
        private System.Xml.XmlNode CreateComboBox(SettingItem settingItem, bool haveButton)
        {
            System.Xml.XmlNode result = null;
            System.Xml.XmlNode button = null;
            System.Xml.XmlElement grid = this.prvDocument.CreateElement("Grid");
            if (haveButton)
            {
                System.Xml.XmlElement border = this.prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");

                border.AppendChild(grid);
                result = border;
            }
            else
            {
                result = grid;
            }

            System.Xml.XmlElement collumDefines = this.prvDocument.CreateElement("Grid.ColumnDefinitions");
            System.Xml.XmlNode rowDefines = null;
            System.Xml.XmlElement collumDefine1 = this.prvDocument.CreateElement("ColumnDefinition");
            System.Xml.XmlElement collumDefine2 = this.prvDocument.CreateElement("ColumnDefinition");
            System.Xml.XmlNode rowDefine1 = null;
            System.Xml.XmlNode rowDefine2 = null;

            grid.SetAttribute("x:Name", this.GridDefualtName + settingItem.UniqueName);
            grid.SetAttribute("Margin", "5");
            grid.AppendChild(collumDefines);

            if (haveButton)
            {
                button = CreateButton(settingItem, 1);
                if (button == null)
                {
                    haveButton = false;
                }
            }

            if (haveButton)
            {
                rowDefines = this.prvDocument.CreateElement("Grid.RowDefinitions");
                rowDefine1 = this.prvDocument.CreateElement("RowDefinition");
                rowDefine2 = this.prvDocument.CreateElement("RowDefinition");
                grid.AppendChild(rowDefines);
                rowDefines.AppendChild(rowDefine1);
                rowDefines.AppendChild(rowDefine2);
            }


            collumDefines.AppendChild(collumDefine1);
            collumDefines.AppendChild(collumDefine2);

            System.Xml.XmlElement text = this.prvDocument.CreateElement("TextBlock");
            text.SetAttribute("Text", settingItem.Description + " :");
            text.SetAttribute("x:Name", this.TextBlockDefualtName + settingItem.UniqueName);
            text.SetAttribute("HorizontalAlignment", "Left");
            text.SetAttribute("VerticalAlignment", "Center");
            text.SetAttribute("Margin", "0,0,5,0");
            text.SetAttribute("TextWrapping", "Wrap");

            System.Xml.XmlElement comboBox = this.prvDocument.CreateElement("ComboBox");
            comboBox.SetAttribute("x:Name", this.ComboBoxDefualtName + settingItem.UniqueName);
            if (!this.BindingObject.ContainsKey(settingItem.UniqueName))
            {
                this.BindingObject.Add(settingItem.UniqueName, null);
            }
            else
            {
                this.BindingObject[settingItem.UniqueName] = null;
            }
            // The selected SettingValue object itself is bound, which is why the send paths in
            // Execute unwrap SettingValue.Value.
            comboBox.SetAttribute("SelectedItem", "{Binding Path=BindingObject[" + settingItem.UniqueName + "]}");
            comboBox.SetAttribute("Grid.Column", "1");
            comboBox.SetAttribute("DisplayMemberPath", "Description");
            comboBox.SetAttribute("Height", "23");

            grid.AppendChild(text);
            grid.AppendChild(comboBox);
            if (button != null)
            {
                grid.AppendChild(button);
            }

            return result;
        }
        /// <summary>
        /// Builds the element for an item with no input, used for action-only items and for the
        /// shared button row of data categories. Without buttons it returns null. For SYNC it
        /// returns a bordered grid with the centered description above the send and receive
        /// buttons; for SEND or RECEIVE the Border holds just the button panel; for NONE it returns
        /// null.
        /// </summary>
        private System.Xml.XmlNode CreateNone(SettingItem settingItem, bool haveButton)
        {
            System.Xml.XmlNode result = null;
            System.Xml.XmlNode button = null;

            if (haveButton)
            {
                System.Xml.XmlElement border = this.prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");
                result = border;

                button = CreateButton(settingItem, 1);

                // For SYNC the description gets row 0 and the button panel row 1 of a two-row
                // grid.
                if (settingItem.ActionType == ActionType.SYNC)
                {
                    System.Xml.XmlElement grid = this.prvDocument.CreateElement("Grid");
                    System.Xml.XmlElement collumDefines = this.prvDocument.CreateElement("Grid.ColumnDefinitions");
                    System.Xml.XmlNode rowDefines = null;

                    System.Xml.XmlNode rowDefine1 = null;
                    System.Xml.XmlNode rowDefine2 = null;


                    grid.SetAttribute("x:Name", this.GridDefualtName + settingItem.UniqueName);
                    grid.SetAttribute("Margin", "5");
                    grid.AppendChild(collumDefines);

                    System.Xml.XmlElement text = this.prvDocument.CreateElement("TextBlock");
                    text.SetAttribute("Text", settingItem.Description);
                    text.SetAttribute("x:Name", this.TextBlockDefualtName + settingItem.UniqueName);
                    text.SetAttribute("HorizontalAlignment", "Center");
                    text.SetAttribute("VerticalAlignment", "Center");
                    text.SetAttribute("Margin", "0,0,5,0");
                    text.SetAttribute("TextWrapping", "Wrap");

                    rowDefines = this.prvDocument.CreateElement("Grid.RowDefinitions");
                    rowDefine1 = this.prvDocument.CreateElement("RowDefinition");
                    rowDefine2 = this.prvDocument.CreateElement("RowDefinition");
                    grid.AppendChild(rowDefines);
                    rowDefines.AppendChild(rowDefine1);
                    rowDefines.AppendChild(rowDefine2);

                    (button as XmlElement).SetAttribute("Grid.Row", "1");
                    grid.AppendChild(rowDefines);

                    grid.AppendChild(text);
                    grid.AppendChild(button);
                    border.AppendChild(grid);
                }
                else
                {
                    if (button != null)
                    {
                        border.AppendChild(button);
                    }
                    else
                    {
                        result = null;
                    }
                }

            }

            return result;
        }
        /// <summary>
        /// Builds a boolean input. With more than one SettingValue it shows the description and two
        /// radio buttons labelled with the first and last values' Descriptions; otherwise a single
        /// CheckBox labelled with the item's Description. Both forms bind to one bool entry in
        /// BindingObject, and buttons, if any, go in a second row.
        /// </summary>
        private System.Xml.XmlNode CreateRadioButton(SettingItem settingItem, bool haveButton)
        {

            System.Xml.XmlNode result = null;
            System.Xml.XmlNode button = null;

            System.Xml.XmlElement grid = this.prvDocument.CreateElement("Grid");

            if (haveButton)
            {
                System.Xml.XmlElement border = this.prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");

                border.AppendChild(grid);
                result = border;
            }
            else
            {
                result = grid;
            }


            System.Xml.XmlNode rowDefine1 = null;
            System.Xml.XmlNode rowDefine2 = null;
            System.Xml.XmlNode rowDefines = null;

            if (haveButton)
            {
                button = CreateButton(settingItem, 1);
                if (button == null)
                {
                    haveButton = false;
                }
            }


            if (haveButton)
            {
                rowDefines = this.prvDocument.CreateElement("Grid.RowDefinitions");
                rowDefine1 = this.prvDocument.CreateElement("RowDefinition");
                rowDefine2 = this.prvDocument.CreateElement("RowDefinition");
                grid.AppendChild(rowDefines);
                rowDefines.AppendChild(rowDefine1);
                rowDefines.AppendChild(rowDefine2);
            }

            // The null-conditional makes a null list compare as not greater than 1, so null, empty
            // and one-value lists all take the CheckBox form. With three or more values only the
            // first and last are shown.
            if (settingItem.SettingValues?.Count > 1)
            {
                System.Xml.XmlElement collumDefines = this.prvDocument.CreateElement("Grid.ColumnDefinitions");


                System.Xml.XmlElement collumDefine1 = this.prvDocument.CreateElement("ColumnDefinition");
                System.Xml.XmlElement collumDefine2 = this.prvDocument.CreateElement("ColumnDefinition");
                System.Xml.XmlElement collumDefine3 = this.prvDocument.CreateElement("ColumnDefinition");

                grid.SetAttribute("x:Name", this.GridDefualtName + settingItem.UniqueName);
                grid.SetAttribute("Margin", "5");
                grid.AppendChild(collumDefines);

                collumDefines.AppendChild(collumDefine1);
                collumDefines.AppendChild(collumDefine2);
                collumDefines.AppendChild(collumDefine3);

                System.Xml.XmlElement text = this.prvDocument.CreateElement("TextBlock");
                text.SetAttribute("Text", settingItem.Description + " :");
                text.SetAttribute("x:Name", this.TextBlockDefualtName + settingItem.UniqueName);
                text.SetAttribute("HorizontalAlignment", "Left");
                text.SetAttribute("TextAlignment", "Left");
                text.SetAttribute("VerticalAlignment", "Center");
                text.SetAttribute("Margin", "0,0,5,0");
                text.SetAttribute("TextWrapping", "Wrap");

                System.Xml.XmlElement radioButton1 = this.prvDocument.CreateElement("RadioButton");
                radioButton1.SetAttribute("x:Name", this.RadioButtonDefualtName + settingItem.UniqueName + "One");
                radioButton1.SetAttribute("Content", settingItem.SettingValues.First().Description);
                // The first radio button shows the bool entry directly; the second shows it
                // through OppositeConverter. Both share one parent and have no GroupName, so WPF
                // treats them as one group where checking one unchecks the other.
                radioButton1.SetAttribute("IsChecked", "{Binding Path=BindingObject[" + settingItem.UniqueName + "]}");
                radioButton1.SetAttribute("Grid.Column", "1");
                radioButton1.SetAttribute("VerticalAlignment", "Center");
                radioButton1.SetAttribute("Height", "15");

                System.Xml.XmlElement radioButton2 = this.prvDocument.CreateElement("RadioButton");
                radioButton2.SetAttribute("x:Name", this.RadioButtonDefualtName + settingItem.UniqueName + "Two");
                radioButton2.SetAttribute("Content", settingItem.SettingValues.Last().Description);
                radioButton2.SetAttribute("Grid.Column", "2");
                radioButton2.SetAttribute("IsChecked", "{Binding Path=BindingObject[" + settingItem.UniqueName + "],Converter={StaticResource OppositeConverter}}");
                radioButton2.SetAttribute("VerticalAlignment", "Center");
                radioButton2.SetAttribute("Height", "15");

                grid.AppendChild(text);
                grid.AppendChild(radioButton1);
                grid.AppendChild(radioButton2);
            }
            else
            {
                grid.SetAttribute("Margin", "5");

                System.Xml.XmlElement checkBox = this.prvDocument.CreateElement("CheckBox");
                checkBox.SetAttribute("x:Name", this.CheckBoxDefualtName + settingItem.UniqueName);
                checkBox.SetAttribute("Content", settingItem.Description);
                checkBox.SetAttribute("IsChecked", "{Binding Path=BindingObject[" + settingItem.UniqueName + "]}");
                checkBox.SetAttribute("VerticalAlignment", "Center");
                checkBox.SetAttribute("HorizontalAlignment", "Stretch");
                checkBox.SetAttribute("Height", "15");
                checkBox.SetAttribute("Margin", "5,0,5,0");

                grid.AppendChild(checkBox);
            }

            // A default that parses as a bool ("true", "False") is stored; an empty default stores
            // true; any other text leaves the entry as it was, possibly absent, in which case the
            // IsChecked binding has no entry to read.
            if (!string.IsNullOrEmpty(settingItem.DefaultValue))
            {
                bool b = true;
                if (bool.TryParse(settingItem.DefaultValue, out b))
                {
                    if (!this.BindingObject.ContainsKey(settingItem.UniqueName))
                    {
                        this.BindingObject.Add(settingItem.UniqueName, b);
                    }
                    else
                    {
                        this.BindingObject[settingItem.UniqueName] = b;
                    }
                }

            }
            else
            {
                if (!this.BindingObject.ContainsKey(settingItem.UniqueName))
                {
                    this.BindingObject.Add(settingItem.UniqueName, true);
                }
                else
                {
                    this.BindingObject[settingItem.UniqueName] = true;
                }

            }




            // haveButton is false here when CreateButton returned null, so a null button is never
            // appended.
            if (haveButton)
            {

                grid.AppendChild(button);
            }
            return result;
        }

        /// <summary>
        /// Device type passed to the constructor; nothing in this class reads it.
        /// </summary>
        public int DeviceTypeID { get; private set; }
        /// <summary>
        /// Raised by Execute with the names, and for send the value text, of the settings to
        /// exchange; each raise gets a new args object.
        /// </summary>
        public event EventHandler<EvenSendSpecialSettingArgs> OnSendData;
        public event EventHandler<EvenReceiveSpecialSettingArgs> OnReceiveData;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Reads and writes BindingObject by key. Reading an absent key gives null rather than
        /// throwing.
        /// </summary>
        public object this[string valueName]
        {
            get
            {
                if (this.BindingObject.ContainsKey(valueName))
                {
                    return this.BindingObject[valueName];
                }
                return null;
            }
            set
            {
                // Writes to an existing key raise PropertyChanging and PropertyChanged for
                // BindingObject as a whole, so every binding whose path begins with BindingObject
                // reads its value again. Adding a new key raises neither.
                if (this.BindingObject.ContainsKey(valueName))
                {
                    PropertyChanging?.Invoke(this, new System.ComponentModel.PropertyChangingEventArgs("BindingObject"));
                    this.BindingObject[valueName] = value;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("BindingObject"));
                }
                else
                {
                    // A new key named CardSector is added with the fixed value 4, whatever was
                    // assigned; any other new key stores the assigned value.
                    if (valueName == "CardSector")
                    {
                        if (!this.BindingObject.ContainsKey(valueName))
                        {
                            this.BindingObject.Add(valueName, 4);
                        }
                        else
                        {
                            this.BindingObject[valueName] = 4;
                        }
                    }
                    else
                    {
                        if (!this.BindingObject.ContainsKey(valueName))
                        {
                            this.BindingObject.Add(valueName, value);
                        }
                        else
                        {
                            this.BindingObject[valueName] = value;
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Converts a text value for the named item into the form BindingObject holds for its type:
        /// a bool or, when ob is true, the matching SettingValue for radio items; a double for
        /// numeric items; the text itself for text items; the matching SettingValue for combo
        /// items. Unknown names and None items give null.
        /// </summary>
        public object ParseValue(string name, string value, bool ob = false)
        {
            SettingItem item = this.prvSettingInfo.SettingItems.FirstOrDefault(n => n.UniqueName == name);
            if (item != null)
            {
                switch (item.SettingType)
                {
                    case SettingType.RadioButton:
                        {
                            if (ob)
                            {
                                // Each Value is cast to string before comparing, so the cast
                                // throws for a Value of another type, and First throws if no value
                                // matches.
                                return item.SettingValues.First(i => (string)(object)i.Value == value);
                            }
                            else
                            {
                                // bool.Parse accepts only true or false, ignoring case; other text
                                // throws FormatException.
                                return bool.Parse(value);
                            }
                        }

                    case SettingType.Numeric:
                        {
                            // Parsed with the current culture and returned as a double, while
                            // defaults set by GetXaml are ints, so an entry's numeric type depends
                            // on where it came from.
                            return double.Parse(value);
                        }
                    case SettingType.Text:
                        {
                            return value;
                        }
                    case SettingType.ComboBox:
                        {
                            // Same string match as the radio case; a value not in the list makes
                            // First throw.
                            return item.SettingValues.First(i => (string)(object)i.Value == value);

                        }
                    // None items hold no value, so they fall through to null.
                    case SettingType.None:

                        break;
                }
            }

            return null;
        }
    }
}
