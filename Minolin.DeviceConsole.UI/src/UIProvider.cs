/*
 * Builds a WPF settings screen at run time from a SettingInfo tree and turns the user's Send and
 * Receive clicks into events. GetXaml writes XAML into an XmlDocument, with CreateExpander walking
 * the categories recursively and the Create* helpers emitting one grid row per setting item, and
 * then parses the text with XamlReader. Each generated editor binds to an entry in BindingObject,
 * keyed by the item's UniqueName, and those entries are created only while the XAML is built. The
 * parsed root's DataContext is this instance, so each button bound with Command="{Binding}" calls
 * Execute with a "Send.name" or "Receive.name" parameter. Execute reads the current values from
 * BindingObject and raises OnSendData or OnReceiveData with them.
 */
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using System.Windows.Markup;
using Minolin.Presentation.Controls;
using Minolin.DeviceConsole.Resource.Properties;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Implements ICommand so that the generated buttons can bind their Command to the DataContext
    /// itself. The instance holds the XmlDocument being built and the value store that links
    /// GetXaml to later Execute calls.
    /// </summary>
    public class UIProvider : ICommand
    {
        /// <summary>
        /// Replaced on each GetXaml call; every Create* helper makes its nodes from this document,
        /// so they only work while GetXaml is building.
        /// </summary>
        XmlDocument prvDocument;
        public SettingInfo prvSettingInfo { get; private set; }
        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// Value store shared by the XAML bindings and Execute, with one key per generated editor.
        /// Text, numeric and combo entries start as null, boolean entries start with their parsed
        /// default, and a combo box stores the selected SettingValue object itself. Dictionary.Add
        /// throws on an existing key, so two items with the same UniqueName, or a second GetXaml
        /// call on the same instance, stop the build with an ArgumentException.
        /// </summary>
        public Dictionary<string, object> BindingObject
        {
            get;
            set;
        }
        /// <summary>
        /// Prefixes for x:Name values, each joined with a category ID or a UniqueName. For example,
        /// ComboBoxDefualtName plus "Speed" gives "uxDefualtComboBoxSpeed", the name GetXaml later
        /// passes to FindName.
        /// </summary>
        string GroupBoxDefualtName = "uxDefualtGroupBox";
        string GridDefualtName = "uxDefualtGrid";
        string ExpanderDefualtName = "uxDefualtExpander";
        string StackPanelDefualtName = "uxDefualtStackPanel";
        string TextBlockDefualtName = "uxDefualtTextBlock";
        string TextBoxDefualtName = "uxDefualtTextBox";
        string ComboBoxDefualtName = "uxDefualtComboBox";
        string ButtonDefualtName = "uxDefualtButton";
        string RadioButtonDefualtName = "uxDefualtRadioButton";
        string CheckBoxDefualtName = "uxCheckBoxButton";

        /// <summary>
        /// Only stores its inputs; no UI exists until GetXaml runs.
        /// </summary>
        public UIProvider(SettingInfo info,int deviceType)
        {
            DeviceTypeID = deviceType;
            prvSettingInfo = info;
            BindingObject = new Dictionary<string, object>();
        }
        /// <summary>
        /// Builds the whole tree as XML, parses it into live controls, and then attaches what the
        /// markup text cannot carry: the combo item sources and the DataContext. It returns the
        /// ScrollViewer root, whose single content child is a StackPanel holding one container per
        /// top-level category.
        /// </summary>
        public UIElement GetXaml()
        {
            prvDocument = new XmlDocument();
            var xml = prvDocument.CreateElement("ScrollViewer");
            // The root element carries every namespace declaration, so the prefixed names used
            // anywhere below resolve when the text is parsed.
            xml.SetAttribute("FlowDirection", App.FlowDirection.ToString());
            var root = prvDocument.CreateElement("StackPanel");
            xml.SetAttribute("xmlns", @"http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            xml.SetAttribute(@"xmlns:x", @"http://schemas.microsoft.com/winfx/2006/xaml");
            // The Convert and p prefixes declared here are the ones the placeholder replacement
            // before parsing produces.
            xml.SetAttribute(@"xmlns:Convert", @"clr-namespace:Solmevel.Presentation.Markup;assembly=Solmevel.Presentation");
            xml.SetAttribute(@"xmlns:p", @"clr-namespace:Minolin.Presentation.Controls;assembly=Minolin.Presentation.Controls");


            // The converter is written under a placeholder name. After replacement it reads
            // Convert:OppositeConverter with x:Key="OppositeConverter", the key that the second
            // radio button's StaticResource refers to.
            var resources = prvDocument.CreateElement("ScrollViewer.Resources");
            var converterElement1 = prvDocument.CreateElement("CONVERTOPOppositeConverter");
            converterElement1.SetAttribute("DECLAREXKey", "OppositeConverter");
            // The resources are appended before the StackPanel, so the converter is already
            // declared when the radio bindings that use it are parsed.
            xml.AppendChild(resources);
            resources.AppendChild(converterElement1);
            xml.AppendChild(root);
            prvDocument.AppendChild(xml);

            // Categories are appended in list order; nested ones are added by CreateExpander's own
            // recursion.
            foreach (var item in prvSettingInfo.SettingCategorys)
            {
                CreateExpander(root, item);
            }
            // Prefixed names are written as placeholders and turned into real prefixes in the
            // serialized text. For example, "PALIZNUMBERNumericUpDown" becomes "p:NumericUpDown"
            // and "DECLAREXKey" becomes "x:Key". The replacement runs over the whole string,
            // including attribute values such as descriptions.
            var element = System.Windows.Markup.XamlReader.Parse(prvDocument.InnerXml.Replace(@"PALIZNUMBER", @"p:").Replace(@"CONVERTOP", @"Convert:").Replace(@"DECLAREX", @"x:")) as ScrollViewer;
            // Combo boxes get their items in code after parsing, because the SettingValue lists
            // are objects and not markup.
            var comboBoxes = prvSettingInfo.SettingItems.Where(n => n.SettingType == SettingType.Choose);
            //Hook comboBox items source
            foreach (var item in comboBoxes)
            {
                // The name matches the x:Name set in CreateComboBox. FindName returns null when no
                // combo box with that name was generated, and that item is then skipped.
                ComboBox comboBox = element.FindName($@"{ComboBoxDefualtName}{item.UniqueName}") as ComboBox;
                if (comboBox != null)
                    comboBox.ItemsSource = item.SettingValues;
            }
            // With this instance as DataContext, the "BindingObject[name]" paths resolve against
            // the dictionary property, and Command="{Binding}" on every button resolves to this
            // ICommand.
            element.DataContext = this;
            return element;
        }


        /// <summary>
        /// Appends one container for a category under node. A data category becomes a GroupBox
        /// whose items have no buttons; any other category becomes an Expander whose items get
        /// Send/Receive buttons. Inside it goes either a Grid of the category's own items or, only
        /// when it has none, a StackPanel of its subcategories built recursively.
        /// </summary>
        private void CreateExpander(XmlNode node, SettingCategory category)
        {
            XmlNode container = null;
            if (category.IsData)
            {
                var newElement = prvDocument.CreateElement("GroupBox");
                newElement.SetAttribute("Header", category.Description);
                newElement.SetAttribute("x:Name", $@"{GroupBoxDefualtName}{category.ID}");
                container = newElement;
            }
            else
            {
                var newElement = prvDocument.CreateElement("Expander");
                newElement.SetAttribute("Header", category.Description);
                newElement.SetAttribute("x:Name", $@"{ExpanderDefualtName}{category.ID}");
                container = newElement;
            }
            // Items are attached by CategoryID, so an item whose CategoryID matches no category in
            // the tree is never shown.
            var settingItems = prvSettingInfo.SettingItems.Where(n => n.CategoryID == category.ID).ToList();
            if (settingItems.Count > 0)
            {
                var newElement = prvDocument.CreateElement("Grid");
                newElement.SetAttribute("x:Name", $@"{GridDefualtName}{category.ID}");
                var defination = prvDocument.CreateElement("Grid.RowDefinitions");
                newElement.AppendChild(defination);
                // The row counter advances only for items that produced a node. For example, with
                // items Text, None and Numeric in a data category, the None item yields null, so
                // Text takes row 0 and Numeric takes row 1 with no empty row between them.
                int i = 0;
                foreach (var item in settingItems)
                {
                    // A data category passes haveButton as false, which leaves None items with
                    // nothing to show.
                    var uxNode = GetNode(item, !category.IsData) as XmlElement;
                    if (uxNode != null)
                    {
                        defination.AppendChild(prvDocument.CreateElement("RowDefinition"));
                        uxNode.SetAttribute("Grid.Row", i.ToString());
                        i++;
                        newElement.AppendChild(uxNode);
                    }
                }
                container.AppendChild(newElement);
            }
            else if (category.SubCategory != null && category.SubCategory.Count > 0)
            {
                var newElement = prvDocument.CreateElement("StackPanel");
                newElement.SetAttribute("x:Name", $@"{StackPanelDefualtName}{category.ID}");
                foreach (var item in category.SubCategory)
                {
                    CreateExpander(newElement, item);
                }
                container.AppendChild(newElement);
            }
            // container is set on both branches above, so even a category with neither items nor
            // subcategories is appended as an empty header.
            if (container != null)
            {
                node.AppendChild(container);
            }
        }
        /// <summary>
        /// Maps a setting type to its builder. An unlisted type returns null, which CreateExpander
        /// skips without giving it a row.
        /// </summary>
        private XmlNode GetNode(SettingItem item, bool haveButton)
        {
            XmlNode result = null;
            switch (item.SettingType)
            {
                case SettingType.Boolean:
                    result = CreateRadioButton(item, haveButton);
                    break;
                case SettingType.Numeric:
                    result = CreateNumericUpDown(item, haveButton);
                    break;
                case SettingType.Text:
                    result = CreateTextBox(item, haveButton);
                    break;
                case SettingType.Choose:
                    result = CreateComboBox(item, haveButton);
                    break;
                case SettingType.None:
                    result = CreateNone(item, haveButton);
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// Always true, so the generated buttons are never disabled through the command.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }
        /// <summary>
        /// Handles the button parameter built in CreateButton, "Send.name" or "Receive.name". The
        /// special name ALLItems acts on every BindingObject entry. Receive only names the settings
        /// to fetch. Send also passes their current values as strings.
        /// </summary>
        public void Execute(object parameter)
        {
            // The parameter is expected to be a string; the buttons always pass one.
            var str = parameter as string;
            // The first and last pieces are used. For example, "Send.Speed" gives b = "Send" and
            // uniqueName = "Speed"; a name with its own dots keeps only its last piece.
            var array = str.Split(new char[] { '.' });
            var b = array.FirstOrDefault();
            var uniqueName = array.LastOrDefault();

            if (b == "Receive")
            {
                // Receive for a name that is neither a key nor ALLItems raises no event.
                if (uniqueName != null)
                {
                    if (BindingObject.ContainsKey(uniqueName))
                    {
                        var args = new EvenReceiveSpecialSettingArgs();
                        args.SpecialSettings.Add(uniqueName);
                        OnReceiveData?.Invoke(this, args);
                    }
                    else if (uniqueName == "ALLItems")
                    {
                        var args = new EvenReceiveSpecialSettingArgs();
                        args.SpecialSettings.AddRange(BindingObject.Keys);
                        OnReceiveData?.Invoke(this, args);
                    }
                }
            }
            else if (b == "Send")
            {
                if (uniqueName != null)
                {
                    if (BindingObject.ContainsKey(uniqueName))
                    {
                        var args = new EvenSendSpecialSettingArgs();
                        // An entry that is still null, such as an untouched text box, sends
                        // nothing and raises no event.
                        if(BindingObject[uniqueName] != null)
                        if (BindingObject[uniqueName] is SettingValue)
                        {
                            var value = BindingObject[uniqueName] as SettingValue;
                            // A combo box entry holds the selected SettingValue, so its Value is
                            // sent, not the object. A boolean entry of true is sent through
                            // ToString as "True".
                            args.SpecialSettings.Add(uniqueName, value.Value.ToString());
                            OnSendData?.Invoke(this, args);
                        }
                        else
                        {
                            args.SpecialSettings.Add(uniqueName, BindingObject[uniqueName].ToString());
                            OnSendData?.Invoke(this, args);
                        }
                    }
                    else
                    {
                        // None items never get a BindingObject entry, so they are recognised here
                        // by their SettingType. An unknown name makes the ?. yield null, and that
                        // does not equal None.
                        var canExecute = prvSettingInfo.SettingItems.FirstOrDefault(n => n.UniqueName == uniqueName)?.SettingType == SettingType.None;
                        if (canExecute)
                        {
                            var args = new EvenSendSpecialSettingArgs();
                            // A null value marks a Send that carries only the setting's name.
                            args.SpecialSettings.Add(uniqueName, null);
                            OnSendData?.Invoke(this, args);
                        }
                        else if (uniqueName == "ALLItems")
                        {
                            // Every bound item that holds a value is sent, as a single item's
                            // send would send it.
                            var args = new EvenSendSpecialSettingArgs();
                            // The entries are gathered into one event rather than one event per
                            // key.
                            foreach (var key in BindingObject.Keys)
                            {
                                if (BindingObject[key] != null)
                                    args.SpecialSettings.Add(key, BindingObject[key] is SettingValue ? (BindingObject[key] as SettingValue).Value.ToString() : BindingObject[key].ToString());
                            }
                            OnSendData?.Invoke(this, args);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the right-aligned button strip for an item's row; row is the grid row it
        /// occupies. A Read item gets null and so no buttons. Normal gets only Send, ReadOnly only
        /// Receive, and WriteOnly gets both. A value matched by none of these tests returns the
        /// strip empty.
        /// </summary>
        XmlNode CreateButton(SettingItem settingItem, int row)
        {
            if (settingItem.ActionType == ActionType.Read) return null;
            XmlElement spContainer = prvDocument.CreateElement("StackPanel");
            spContainer.SetAttribute("Orientation", "Horizontal");
            // The span of three covers both editor columns and the three-column radio layout.
            spContainer.SetAttribute("Grid.ColumnSpan", "3");
            spContainer.SetAttribute("Grid.Row", $@"{row}");
            spContainer.SetAttribute("HorizontalAlignment", "Right");

            if (settingItem.ActionType == ActionType.Normal || settingItem.ActionType == ActionType.WriteOnly)
            {

                //Send Button
                XmlElement buttonSend = prvDocument.CreateElement("Button");
                buttonSend.SetAttribute(@"x:Name", $@"{ButtonDefualtName}{settingItem.UniqueName}Send");
                buttonSend.SetAttribute(@"Command", "{Binding}");
                buttonSend.SetAttribute(@"Height", "23");
                // The two WriteOnly buttons share a row, so each takes half the width of a single
                // button: 75 against 150.
                if (settingItem.ActionType == ActionType.WriteOnly)
                {
                    buttonSend.SetAttribute(@"Width", @"75");
                }
                else
                {
                    buttonSend.SetAttribute(@"Width", @"150");
                }
                buttonSend.SetAttribute(@"Margin", "5");
                // The format must match the split in Execute: the verb, a dot, then the
                // UniqueName.
                buttonSend.SetAttribute(@"CommandParameter", $@"Send.{settingItem.UniqueName}");
                buttonSend.SetAttribute(@"Content", Resource.Properties.Resources.Send);
                spContainer.AppendChild(buttonSend);
            }

            if (settingItem.ActionType == ActionType.ReadOnly || settingItem.ActionType == ActionType.WriteOnly)
            {

                XmlElement buttonReceive = prvDocument.CreateElement("Button");
                buttonReceive.SetAttribute(@"x:Name", $@"{ButtonDefualtName}{settingItem.UniqueName}Receive");
                buttonReceive.SetAttribute(@"Command", "{Binding}");
                buttonReceive.SetAttribute(@"Height", "23");
                if (settingItem.ActionType == ActionType.WriteOnly)
                {
                    buttonReceive.SetAttribute(@"Width", @"75");
                }
                else
                {
                    buttonReceive.SetAttribute(@"Width", @"150");
                }
                buttonReceive.SetAttribute(@"Margin", "5");
                buttonReceive.SetAttribute(@"CommandParameter", $@"Receive.{settingItem.UniqueName}");
                buttonReceive.SetAttribute(@"Grid.Column", "1");
                buttonReceive.SetAttribute(@"Content", Resource.Properties.Resources.Receive);
                spContainer.AppendChild(buttonReceive);
            }
            return spContainer;
        }

        /// <summary>
        /// Builds a labelled text box row: label in column 0, editor in column 1, and when buttons
        /// exist a second grid row holding them. The border is chosen from the haveButton argument
        /// before CreateButton is tried, so a Read item in an Expander is still framed but gets no
        /// second row.
        /// </summary>
        XmlNode CreateTextBox(SettingItem settingItem, bool haveButton)
        {
            XmlNode containerElement = null;
            XmlNode spContainer = null;
            XmlElement container = prvDocument.CreateElement("Grid");
            if (haveButton)
            {
                XmlElement border = prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");
                border.AppendChild(container);
                containerElement = border;
            }
            else
            {
                containerElement = container;
            }

            XmlElement columnDefination = prvDocument.CreateElement("Grid.ColumnDefinitions");
            XmlNode rowDefination = null;
            XmlElement column1 = prvDocument.CreateElement("ColumnDefinition");
            XmlElement column2 = prvDocument.CreateElement("ColumnDefinition");
            XmlNode rowElement1 = null;
            XmlNode rowElement2 = null;
            container.SetAttribute(@"x:Name", $@"{GridDefualtName}{settingItem.UniqueName}");
            container.SetAttribute("Margin", "5");
            container.AppendChild(columnDefination);
            // A null strip turns haveButton off, so no row definitions are added for a strip that
            // does not exist.
            if (haveButton)
            {
                spContainer = CreateButton(settingItem, 1);
                if (spContainer == null)
                {
                    haveButton = false;
                }
            }
            // Two rows: the label and editor take the implicit row 0, and the button strip is
            // placed in row 1.
            if (haveButton)
            {
                rowDefination = prvDocument.CreateElement("Grid.RowDefinitions");
                rowElement1 = prvDocument.CreateElement("RowDefinition");
                rowElement2 = prvDocument.CreateElement("RowDefinition");
                container.AppendChild(rowDefination);
                rowDefination.AppendChild(rowElement1);
                rowDefination.AppendChild(rowElement2);
            }

            columnDefination.AppendChild(column1);
            columnDefination.AppendChild(column2);

            XmlElement name = prvDocument.CreateElement("TextBlock");
            name.SetAttribute("Text", settingItem.Description + " :");
            name.SetAttribute(@"x:Name", $@"{TextBlockDefualtName}{settingItem.UniqueName}");
            name.SetAttribute("HorizontalAlignment", "Left");
            name.SetAttribute("VerticalAlignment", "Center");
            name.SetAttribute("Margin", "0,0,5,0");
            name.SetAttribute("TextWrapping", "Wrap");

            XmlElement item = prvDocument.CreateElement("TextBox");
            item.SetAttribute(@"x:Name", $@"{TextBoxDefualtName}{settingItem.UniqueName}");
            // The entry must exist before the parsed binding reads BindingObject[name]; it starts
            // as null until the user types.
            BindingObject.Add(settingItem.UniqueName, null);
            // The doubled braces produce literal braces; for UniqueName "Speed" the attribute
            // reads {Binding Path=BindingObject[Speed]}.
            item.SetAttribute("Text", $@"{{Binding Path=BindingObject[{settingItem.UniqueName}]}}");
            item.SetAttribute("Grid.Column", "1");
            item.SetAttribute("Height", "23");

            container.AppendChild(name);
            container.AppendChild(item);
            if (spContainer != null)
            {
                container.AppendChild(spContainer);
            }
            return containerElement;
        }
        /// <summary>
        /// Builds the same two-column row as CreateTextBox, with a NumericUpDown from the p
        /// namespace as the editor and its range taken from the item.
        /// </summary>
        XmlNode CreateNumericUpDown(SettingItem settingItem, bool haveButton)
        {
            XmlNode spContainer = null;
            XmlNode containerElement = null;
            XmlElement container = prvDocument.CreateElement("Grid");
            if (haveButton)
            {
                XmlElement border = prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");
                border.AppendChild(container);
                containerElement = border;
            }
            else
            {
                containerElement = container;
            }

            XmlElement columnDefination = prvDocument.CreateElement("Grid.ColumnDefinitions");
            XmlNode rowDefination = null;
            XmlElement column1 = prvDocument.CreateElement("ColumnDefinition");
            XmlElement column2 = prvDocument.CreateElement("ColumnDefinition");
            XmlNode rowElement1 = null;
            XmlNode rowElement2 = null;
            container.SetAttribute(@"x:Name", $@"{GridDefualtName}{settingItem.UniqueName}");
            container.SetAttribute("Margin", "5");
            container.AppendChild(columnDefination);
            if (haveButton)
            {
                spContainer = CreateButton(settingItem, 1);
                if (spContainer == null)
                {
                    haveButton = false;
                }
            }

            if (haveButton)
            {
                rowDefination = prvDocument.CreateElement("Grid.RowDefinitions");
                rowElement1 = prvDocument.CreateElement("RowDefinition");
                rowElement2 = prvDocument.CreateElement("RowDefinition");
                container.AppendChild(rowDefination);
                rowDefination.AppendChild(rowElement1);
                rowDefination.AppendChild(rowElement2);
            }

            columnDefination.AppendChild(column1);
            columnDefination.AppendChild(column2);

            XmlElement name = prvDocument.CreateElement("TextBlock");
            name.SetAttribute("Text", settingItem.Description + " :");
            name.SetAttribute(@"x:Name", $@"{TextBlockDefualtName}{settingItem.UniqueName}");
            name.SetAttribute("HorizontalAlignment", "Left");
            name.SetAttribute("VerticalAlignment", "Center");
            name.SetAttribute("Margin", "0,0,5,0");
            name.SetAttribute("TextWrapping", "Wrap");

            // The placeholder becomes "p:" before parsing. This control reuses the text box name
            // prefix, so its x:Name has the same form as a text box's.
            XmlElement item = prvDocument.CreateElement("PALIZNUMBERNumericUpDown");
            item.SetAttribute(@"x:Name", $@"{TextBoxDefualtName}{settingItem.UniqueName}");
            BindingObject.Add(settingItem.UniqueName, null);
            item.SetAttribute("Value", $@"{{Binding Path=BindingObject[{settingItem.UniqueName}]}}");
            item.SetAttribute("Grid.Column", "1");
            item.SetAttribute("Height", "23");
            // Missing limits widen to the full int range. For example, MaxValue 100 with no
            // MinValue gives MaxValue="100" and MinValue="-2147483648".
            if (settingItem.MaxValue.HasValue)
            {
                item.SetAttribute("MaxValue", settingItem.MaxValue.Value.ToString());
            }
            else
            {
                item.SetAttribute("MaxValue", int.MaxValue.ToString());
            }

            if (settingItem.MinValue.HasValue)
            {
                item.SetAttribute("MinValue", settingItem.MinValue.Value.ToString());
            }
            else
            {
                item.SetAttribute("MinValue", int.MinValue.ToString());
            }
            container.AppendChild(name);
            container.AppendChild(item);
            if (spContainer != null)
            {
                container.AppendChild(spContainer);
            }
            return containerElement;
        }
        /// <summary>
        /// Builds the two-column row with a ComboBox as the editor. Its ItemsSource is left out of
        /// the markup and set by GetXaml after parsing, through the x:Name given here.
        /// </summary>
        XmlNode CreateComboBox(SettingItem settingItem, bool haveButton)
        {
            XmlNode spContainer = null;

            XmlNode containerElement = null;
            XmlElement container = prvDocument.CreateElement("Grid");
            if (haveButton)
            {
                XmlElement border = prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");
                border.AppendChild(container);
                containerElement = border;
            }
            else
            {
                containerElement = container;
            }

            XmlElement columnDefination = prvDocument.CreateElement("Grid.ColumnDefinitions");
            XmlNode rowDefination = null;
            XmlElement column1 = prvDocument.CreateElement("ColumnDefinition");
            XmlElement column2 = prvDocument.CreateElement("ColumnDefinition");
            XmlNode rowElement1 = null;
            XmlNode rowElement2 = null;
            container.SetAttribute(@"x:Name", $@"{GridDefualtName}{settingItem.UniqueName}");
            container.SetAttribute("Margin", "5");
            container.AppendChild(columnDefination);
            if (haveButton)
            {
                spContainer = CreateButton(settingItem, 1);
                if (spContainer == null)
                {
                    haveButton = false;
                }
            }
            if (haveButton)
            {
                rowDefination = prvDocument.CreateElement("Grid.RowDefinitions");
                rowElement1 = prvDocument.CreateElement("RowDefinition");
                rowElement2 = prvDocument.CreateElement("RowDefinition");
                container.AppendChild(rowDefination);
                rowDefination.AppendChild(rowElement1);
                rowDefination.AppendChild(rowElement2);
            }

            columnDefination.AppendChild(column1);
            columnDefination.AppendChild(column2);

            XmlElement name = prvDocument.CreateElement("TextBlock");
            name.SetAttribute("Text", settingItem.Description + " :");
            name.SetAttribute(@"x:Name", $@"{TextBlockDefualtName}{settingItem.UniqueName}");
            name.SetAttribute("HorizontalAlignment", "Left");
            name.SetAttribute("VerticalAlignment", "Center");
            name.SetAttribute("Margin", "0,0,5,0");
            name.SetAttribute("TextWrapping", "Wrap");

            XmlElement item = prvDocument.CreateElement("ComboBox");
            item.SetAttribute(@"x:Name", $@"{ComboBoxDefualtName}{settingItem.UniqueName}");
            BindingObject.Add(settingItem.UniqueName, null);
            // SelectedItem writes the chosen SettingValue object into BindingObject, which is why
            // Execute reads .Value for such entries.
            item.SetAttribute("SelectedItem", $@"{{Binding Path=BindingObject[{settingItem.UniqueName}]}}");
            item.SetAttribute("Grid.Column", "1");
            // Items are shown by their Description property.
            item.SetAttribute("DisplayMemberPath", "Description");
            item.SetAttribute("Height", "23");
            container.AppendChild(name);
            container.AppendChild(item);
            if (spContainer != null)
            {
                container.AppendChild(spContainer);
            }
            return containerElement;
        }
        /// <summary>
        /// An item of type None has no editor and no BindingObject entry, only its buttons. It
        /// returns null when buttons are not wanted or CreateButton gives none, and CreateExpander
        /// then skips the item entirely.
        /// </summary>
        XmlNode CreateNone(SettingItem settingItem, bool haveButton)
        {
            XmlNode containerElement = null;
            XmlNode spContainer = null;
            if (haveButton)
            {
                XmlElement border = prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");
                containerElement = border;
                spContainer = CreateButton(settingItem, 1);
                if (spContainer != null)
                {
                    border.AppendChild(spContainer);
                }
                else
                {
                    containerElement = null;
                }
            }
            return containerElement;
        }

        /// <summary>
        /// Builds a boolean row. With more than one SettingValue it shows a label and two radio
        /// buttons; otherwise it shows a single CheckBox labelled with the description. The
        /// BindingObject entry is seeded from DefaultValue.
        /// </summary>
        XmlNode CreateRadioButton(SettingItem settingItem, bool haveButton)
        {
            XmlNode containerElement = null;
            XmlNode spContainer = null;
            XmlElement container = prvDocument.CreateElement("Grid");
            XmlNode rowElement1 = null;
            XmlNode rowElement2 = null;
            XmlNode rowDefination = null;
            if (haveButton)
            {
                XmlElement border = prvDocument.CreateElement("Border");
                border.SetAttribute("BorderBrush", "Silver");
                border.SetAttribute("BorderThickness", "1");
                border.SetAttribute("CornerRadius", "1");
                border.SetAttribute("Margin", "1");
                border.AppendChild(container);
                containerElement = border;
            }
            else
            {
                containerElement = container;
            }

            if (haveButton)
            {
                spContainer = CreateButton(settingItem, 1);
                if (spContainer == null)
                {
                    haveButton = false;
                }
            }
            if (haveButton)
            {
                rowDefination = prvDocument.CreateElement("Grid.RowDefinitions");
                rowElement1 = prvDocument.CreateElement("RowDefinition");
                rowElement2 = prvDocument.CreateElement("RowDefinition");
                container.AppendChild(rowDefination);
                rowDefination.AppendChild(rowElement1);
                rowDefination.AppendChild(rowElement2);
            }

            // The ?. makes a null SettingValues list compare as false, so it falls to the CheckBox
            // branch, as one value or none does.
            if (settingItem.SettingValues?.Count > 1)
            {
                XmlElement columnDefination = prvDocument.CreateElement("Grid.ColumnDefinitions");
                XmlElement column1 = prvDocument.CreateElement("ColumnDefinition");
                XmlElement column2 = prvDocument.CreateElement("ColumnDefinition");
                XmlElement column3 = prvDocument.CreateElement("ColumnDefinition");
                container.SetAttribute(@"x:Name", $@"{GridDefualtName}{settingItem.UniqueName}");
                container.SetAttribute("Margin", "5");
                container.AppendChild(columnDefination);

                columnDefination.AppendChild(column1);
                columnDefination.AppendChild(column2);
                columnDefination.AppendChild(column3);

                XmlElement name = prvDocument.CreateElement("TextBlock");
                name.SetAttribute("Text", settingItem.Description + " :");
                name.SetAttribute(@"x:Name", $@"{TextBlockDefualtName}{settingItem.UniqueName}");
                name.SetAttribute("HorizontalAlignment", "Left");
                name.SetAttribute("TextAlignment", "Left");
                name.SetAttribute("VerticalAlignment", "Center");
                name.SetAttribute("Margin", "0,0,5,0");
                name.SetAttribute("TextWrapping", "Wrap");

                XmlElement radioOne = prvDocument.CreateElement("RadioButton");
                radioOne.SetAttribute(@"x:Name", $@"{RadioButtonDefualtName}{settingItem.UniqueName}One");
                // Only the first and last values label the radios; any values between them are not
                // shown.
                radioOne.SetAttribute("Content", settingItem.SettingValues.First().Description);
                // The first radio binds to the stored bool directly; the second binds to the same
                // entry through the converter declared in the ScrollViewer resources.
                radioOne.SetAttribute("IsChecked", $@"{{Binding Path=BindingObject[{settingItem.UniqueName}]}}");
                radioOne.SetAttribute("Grid.Column", "1");
                radioOne.SetAttribute("VerticalAlignment", "Center");
                radioOne.SetAttribute("Height", "15");

                XmlElement radioTwo = prvDocument.CreateElement("RadioButton");
                radioTwo.SetAttribute(@"x:Name", $@"{RadioButtonDefualtName}{settingItem.UniqueName}Two");
                radioTwo.SetAttribute("Content", settingItem.SettingValues.Last().Description);
                radioTwo.SetAttribute("Grid.Column", "2");
                radioTwo.SetAttribute("IsChecked", $@"{{Binding Path=BindingObject[{settingItem.UniqueName}],Converter={{StaticResource OppositeConverter}}}}");
                radioTwo.SetAttribute("VerticalAlignment", "Center");
                radioTwo.SetAttribute("Height", "15");

                container.AppendChild(name);
                container.AppendChild(radioOne);
                container.AppendChild(radioTwo);
            }
            else
            {
                container.SetAttribute("Margin", "5");
                XmlElement checkBox = prvDocument.CreateElement("CheckBox");
                checkBox.SetAttribute(@"x:Name", $@"{CheckBoxDefualtName}{settingItem.UniqueName}");
                checkBox.SetAttribute("Content", settingItem.Description);
                checkBox.SetAttribute("IsChecked", $@"{{Binding Path=BindingObject[{settingItem.UniqueName}]}}");
                checkBox.SetAttribute("VerticalAlignment", "Center");
                checkBox.SetAttribute("HorizontalAlignment", "Stretch");
                checkBox.SetAttribute("Height", "15");
                checkBox.SetAttribute("Margin", "5,0,5,0");
                container.AppendChild(checkBox);
            }
            // An empty or null default seeds true. A parsable one such as "false" or "True"
            // (TryParse ignores case) seeds that value. Text that does not parse adds no entry at
            // all, so the bindings have no key to read.
            if (!string.IsNullOrEmpty(settingItem.DefaultValue))
            {
                bool value = true;
                if (bool.TryParse(settingItem.DefaultValue, out value))
                {
                    BindingObject.Add(settingItem.UniqueName, value);
                }
            }
            else
            {
                BindingObject.Add(settingItem.UniqueName, true);
            }
            // haveButton was cleared when CreateButton returned null, so spContainer is non-null
            // here.
            if (haveButton)
            {
                container.AppendChild(spContainer);
            }
            return containerElement;
        }
        /// <summary>
        /// Set once by the constructor.
        /// </summary>
        public int DeviceTypeID
        {
            get;
            private set;
        }

        /// <summary>
        /// Raised from Execute. Send carries name-to-value strings and Receive carries names only;
        /// with no handler attached, the ?. call does nothing.
        /// </summary>
        public event EventHandler<EvenSendSpecialSettingArgs> OnSendData;
        public event EventHandler<EvenReceiveSpecialSettingArgs> OnReceiveData;
        /// <summary>
        /// Reads return null for unknown names instead of throwing. Writes add or replace, so they
        /// can create entries no generated control binds to.
        /// </summary>
        public object this[string valueName]
        {
            get
            {
                if (BindingObject.ContainsKey(valueName))
                {
                    return BindingObject[valueName];
                }
                return null;
            }
            set
            {
                if (BindingObject.ContainsKey(valueName))
                {
                    BindingObject[valueName] = value;
                }
                else
                {
                    BindingObject.Add(valueName, value);
                }
            }
        }
    }
    /// <summary>
    /// Payload for a send request: each setting's UniqueName mapped to its value as text. The value
    /// is null for a None item.
    /// </summary>
    public class EvenSendSpecialSettingArgs : EventArgs
    {
        public EvenSendSpecialSettingArgs()
        {
            SpecialSettings = new Dictionary<string, string>();
        }
        public Dictionary<string, string> SpecialSettings
        {
            get;
            private set;
        }
    }
    /// <summary>
    /// Payload for a receive request: the UniqueNames whose values should be fetched.
    /// </summary>
    public class EvenReceiveSpecialSettingArgs : EventArgs
    {
        public EvenReceiveSpecialSettingArgs()
        {
            SpecialSettings = new List<string>();
        }
        public List<string> SpecialSettings
        {
            get;
            private set;
        }
    }
}
