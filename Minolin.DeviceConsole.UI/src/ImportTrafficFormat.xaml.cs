/*
 * Collects how traffic records are to be imported: record and field separators, date and time
 * formats, a calendar flag, an ordered field layout, and mappings from external text to traffic
 * and identification types. The view model inherits the result type, fills its choice lists from
 * resource strings and fixed format lists, then restores the last saved choices from the
 * ImportTrafficFormatIni singleton. Confirm builds a fresh ImportTrafficFormat from the current
 * state and hands it to the window. It also writes the same values back to the singleton and saves
 * them, while Cancel clears the result. Both act only while DialogResult is still unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation;
using Minolin.Presentation.Markup;


namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for ImportTrafficFormatWindow.xaml
    /// </summary>
    public partial class ImportTrafficFormatWindow : Window
    {
        /// <summary>
        /// Built after InitializeComponent and used as DataContext; it holds a reference back to
        /// this window so Confirm and Cancel can set its result and DialogResult.
        /// </summary>
        private ImportTrafficFormatViewModel prvViewModel;
        public ImportTrafficFormatWindow()
        {
            InitializeComponent();
            this.prvViewModel = new ImportTrafficFormatViewModel(this);
            this.DataContext = this.prvViewModel;
        }
        /// <summary>
        /// Null until Confirm assigns a result; Cancel sets it back to null.
        /// </summary>
        public ImportTrafficFormat ImportTrafficFormat { get; set; }
    }

    /// <summary>
    /// Inheriting ImportTrafficFormat makes the bound properties the same ones Confirm copies into
    /// a new result. The extra list properties feed the choice lists, and the string properties
    /// hold values typed instead of picked.
    /// </summary>
    public class ImportTrafficFormatViewModel : ImportTrafficFormat
    {
        private ImportTrafficFormatWindow prvWindow;
        public ImportTrafficFormatViewModel(ImportTrafficFormatWindow window)
        {
            this.prvWindow = window;
            // Saved choices are matched back to these entries by ID, so each preset's ID must stay
            // stable between runs for a saved date format to be restored.
            this.DateFormats = new List<NameIDPair>() { new NameIDPair(1, "yyyy/MM/dd"), new NameIDPair(2,  "yy/MM/dd"), new NameIDPair(3,  "yyyy/dd/MM"), new NameIDPair(4,  "yy/dd/MM"), new NameIDPair(5,  "yyyyMMdd"), new NameIDPair(6,  "yyMMdd"), new NameIDPair(7,"yyyyddMM"), new NameIDPair(8,"yyddMM") };
            // The third time format's name is a localized resource string rather than a pattern.
            this.TimeFormats = new List<NameIDPair>() { new NameIDPair(1, "HH:mm:ss"), new NameIDPair(2, "HH:mm"), new NameIDPair(3, Resources.ToMinutes) };
            // Each resource ID is cast to TrafficType, so the resource list's IDs must line up
            // with that enum; every row starts with no TrafficTypeFrom text until the saved
            // mappings below fill it.
            this.ImportTrafficTypes = ResourceUtility.CreateNameIDPair(typeof(Resources), "TrafficTypes", ExtractType.Sequential, '/', 0).Select(n=>new ImportTrafficType(){ ID = (TrafficType)n.ID , TrafficTypeName = n.Name}).ToObservableCollection();
            this.ImportIdentificationTypes = ResourceUtility.CreateNameIDPair(typeof(Resources), "IdentificationTypes", ExtractType.Sequential, '/', 1).Select(n => new ImportIdentificationType() { ID = (IdentificationType)n.ID, IdentificationTypeName = n.Name }).ToObservableCollection();
            this.RecordSeparatorTypes = ResourceUtility.CreateNameIDPair(typeof(Resources), "RecordSeparatorTypes", ExtractType.Sequential, '/', 1);
            this.FieldSeparatorTypes = ResourceUtility.CreateNameIDPair(typeof(Resources), "FieldSeparatorTypes", ExtractType.Sequential, '/', 1);
            this.FieldNames = ResourceUtility.CreateNameIDPair(typeof(Resources), "FieldNames", ExtractType.Sequential, '/', 1);
            // The first identification type is dropped here, before the saved mappings are
            // applied, so it never gets a row and never reaches the result.
            this.ImportIdentificationTypes.RemoveAt(0);



            ImportTrafficFormatIni itfi = ImportTrafficFormatIni.Instance;
            if (itfi.Fields?.Count > 0)
            {
                // Saved fields are copied into new ImportFieldItemEx rows, each wired to Remove,
                // so deleting a row edits only this list and not the saved one. A null or empty
                // saved list gives an empty collection.
                this.Fields = Helper.ToObservableCollection<ImportFieldItem>(itfi.Fields.Select(n => new ImportFieldItemEx() { Field = new NameIDPair(n.Field.ID, n.Field.Name), CharCount = n.CharCount, Constant = n.Constant, LeftText = n.LeftText, RightText = n.RightText, RemoveItem = this.Remove }));
            }
            else
            {
                this.Fields = new ObservableCollection<ImportFieldItem>();
            }
            if (itfi.RecordSeparatorTypeItem != null)
            {
                // An ID below zero marks text the user typed (Confirm stores typed text with ID
                // -1), so only the text is restored. Otherwise the preset with the same ID is also
                // selected; FirstOrDefault leaves the item null if that ID is gone.
                if (itfi.RecordSeparatorTypeItem.ID < 0)
                {
                    this.RecordSeparatorType = itfi.RecordSeparatorTypeItem.Name;
                }
                else
                {
                    this.RecordSeparatorType = itfi.RecordSeparatorTypeItem.Name;
                    this.RecordSeparatorTypeItem = this.RecordSeparatorTypes.FirstOrDefault(n => n.ID == itfi.RecordSeparatorTypeItem.ID);
                }
            }
            if (itfi.FieldSeparatorTypeItem != null)
            {
                // Same rule as the record separator: a negative ID restores typed text only.
                if (itfi.FieldSeparatorTypeItem.ID < 0)
                {
                    this.FieldSeparatorType = itfi.FieldSeparatorTypeItem.Name;
                }
                else
                {
                    this.FieldSeparatorType = itfi.FieldSeparatorTypeItem.Name;
                    this.FieldSeparatorTypeItem = this.FieldSeparatorTypes.FirstOrDefault(n => n.ID == itfi.FieldSeparatorTypeItem.ID);
                }
            }
            if ( itfi.TimeFormatItem != null)
            {
                // Same rule for the time format.
                if (itfi.TimeFormatItem.ID < 0)
                {
                    this.TimeFormat = itfi.TimeFormatItem.Name;
                }
                else
                {
                    this.TimeFormat = itfi.TimeFormatItem.Name;
                    this.TimeFormatItem = this.TimeFormats.FirstOrDefault(n => n.ID == itfi.TimeFormatItem.ID);
                }
            }
            if ( itfi.DateFormatItem != null)
            {
                // Same rule for the date format.
                if (itfi.DateFormatItem.ID < 0)
                {
                    this.DateFormat = itfi.DateFormatItem.Name;
                }
                else
                {
                    this.DateFormat = itfi.DateFormatItem.Name;
                    this.DateFormatItem = this.DateFormats.FirstOrDefault(n => n.ID == itfi.DateFormatItem.ID);
                }
            }
            this.IsGregorian = itfi.IsGregorian;
            if (itfi.ImportTrafficTypes != null)
            {
                // Saved mappings are matched to rows by ID; a saved entry with no matching row
                // here is ignored.
                foreach (ImportTrafficType importTrafficType in itfi.ImportTrafficTypes)
                {
                    var itm = this.ImportTrafficTypes.FirstOrDefault(n => n.ID == importTrafficType.ID);
                    if (itm != null)
                    {
                        itm.TrafficTypeFrom = importTrafficType.TrafficTypeFrom;
                    }
                }
            }
            if (itfi.ImportIdentificationTypes != null)
            {
                foreach (ImportIdentificationType identificationType in itfi.ImportIdentificationTypes)
                {
                    var itm = this.ImportIdentificationTypes.FirstOrDefault(n => n.ID == identificationType.ID);
                    if (itm != null)
                    {
                        itm.IdentificationTypeFrom = identificationType.IdentificationTypeFrom;
                    }
                }
            }
        }

        public List<NameIDPair> RecordSeparatorTypes { get { return this.GetValue<List<NameIDPair>>("RecordSeparatorTypes"); } set { this.SetValue("RecordSeparatorTypes", value); } }
        public List<NameIDPair> FieldSeparatorTypes { get { return this.GetValue<List<NameIDPair>>("FieldSeparatorTypes"); } set { this.SetValue("FieldSeparatorTypes", value); } }
        public List<NameIDPair> DateFormats { get { return this.GetValue<List<NameIDPair>>("DateFormats"); } set { this.SetValue("DateFormats", value); } }
        public List<NameIDPair> TimeFormats { get { return this.GetValue<List<NameIDPair>>("TimeFormats"); } set { this.SetValue("TimeFormats", value); } }
        public List<NameIDPair> FieldNames { get { return this.GetValue<List<NameIDPair>>("FieldNames"); } set { this.SetValue("FieldNames", value); } }

        public string RecordSeparatorType { get { return this.GetValue<string>("RecordSeparatorType"); } set { this.SetValue("RecordSeparatorType", value); } }
        public string FieldSeparatorType { get { return this.GetValue<string>("FieldSeparatorType"); } set { this.SetValue("FieldSeparatorType", value); } }
        public string DateFormat { get { return this.GetValue<string>("DateFormat"); } set { this.SetValue("DateFormat", value); } }
        public string TimeFormat { get { return this.GetValue<string>("TimeFormat"); } set { this.SetValue("TimeFormat", value); } }
        public NameIDPair FieldName { get { return this.GetValue<NameIDPair>("FieldName"); } set { this.SetValue("FieldName", value); } }
        public int CharCount { get { return this.GetValue<int>("CharCount"); } set { this.SetValue("CharCount", value); } }
        public string LeftText { get { return this.GetValue<string>("LeftText"); } set { this.SetValue("LeftText", value); } }
        public string RightText { get { return this.GetValue<string>("RightText"); } set { this.SetValue("RightText", value); } }
        /// <summary>
        /// Each field ID appears at most once: picking a field already listed overwrites its
        /// character count and texts instead of adding a second row. Without a selected FieldName
        /// nothing happens.
        /// </summary>
        private void AddField()
        {
            if (FieldName == null)
            {
                return;
            }

            var item = this.Fields.FirstOrDefault(n=>n.Field.ID == FieldName.ID);
            if (item != null)
            {
                item.CharCount = CharCount;
                item.LeftText = LeftText;
                item.RightText = RightText;
            }
            else
            {
                // A new NameIDPair is made rather than keeping FieldName itself, and the row is
                // wired to Remove like the restored ones.
                this.Fields.Add(new ImportFieldItemEx()
                {
                    Field = new NameIDPair(FieldName.ID, FieldName.Name),
                    CharCount = CharCount,
                    LeftText = LeftText,
                    RightText = RightText,
                    RemoveItem = this.Remove,
                });
            }
        }

        /// <summary>
        /// The HasValue guard makes any call after the result is set do nothing. Each of the four
        /// settings must come from a picked preset or typed text, checked in order: record
        /// separator, field separator, date, time. The first one missing returns at once, leaving
        /// the dialog open and nothing saved.
        /// </summary>
        public void Confirm()
        {
            if (!this.prvWindow.DialogResult.HasValue)
            {
                ImportTrafficFormat result = new ImportTrafficFormat();
                if (RecordSeparatorTypeItem != null)
                {
                    result.RecordSeparatorTypeItem = RecordSeparatorTypeItem;
                }
                else if(!string.IsNullOrEmpty(RecordSeparatorType))
                {
                    // Typed text is stored with ID -1, which the constructor reads as free text
                    // next time; typing ";" gives NameIDPair(-1, ";").
                    result.RecordSeparatorTypeItem = new NameIDPair(-1, RecordSeparatorType);
                }
                else
                {
                    return;
                }
                if(FieldSeparatorTypeItem != null)
                {
                    result.FieldSeparatorTypeItem = FieldSeparatorTypeItem;
                }
                else if (!string.IsNullOrEmpty(FieldSeparatorType))
                {
                    result.FieldSeparatorTypeItem = new NameIDPair(-1, FieldSeparatorType);
                }
                else
                {
                    return;
                }
                if (DateFormatItem != null)
                {
                    result.DateFormatItem = DateFormatItem;
                }
                else if (!string.IsNullOrEmpty(DateFormat))
                {

                    result.DateFormatItem = new NameIDPair(-1, DateFormat);
                }
                else
                {
                    return;
                }
                if (TimeFormatItem != null)
                {
                    result.TimeFormatItem = TimeFormatItem;
                }
                else if (!string.IsNullOrEmpty(TimeFormat))
                {
                    result.TimeFormatItem = new NameIDPair(-1, TimeFormat);
                }
                else
                {
                    return;
                }
                result.IsGregorian = IsGregorian;
                // Fields are copied into plain ImportFieldItem objects, so the result and saved
                // settings hold no Remove delegate pointing back to this view model.
                result.Fields = this.Fields.Select(n => new ImportFieldItem() { Field = new NameIDPair(n.Field.ID, n.Field.Name), CharCount = n.CharCount, Constant = n.Constant, LeftText = n.LeftText, RightText = n.RightText }).ToObservableCollection();
                // Only mappings with non-blank text are kept: "  " is dropped, while " AB " is
                // kept untrimmed. Identification types follow the same rule on the next line.
                result.ImportTrafficTypes = this.ImportTrafficTypes.Where(n=>!string.IsNullOrEmpty(n.TrafficTypeFrom?.Trim())).Select(n => new ImportTrafficType() { TrafficTypeFrom = n.TrafficTypeFrom, TrafficTypeName = n.TrafficTypeName, ID = n.ID}).ToObservableCollection();
                result.ImportIdentificationTypes = this.ImportIdentificationTypes.Where(n=>!string.IsNullOrEmpty(n.IdentificationTypeFrom?.Trim())).Select(n => new ImportIdentificationType() { IdentificationTypeFrom = n.IdentificationTypeFrom, IdentificationTypeName = n.IdentificationTypeName, ID = n.ID}).ToObservableCollection();
                // The result is assigned before DialogResult is set, so it is in place when the
                // dialog closes.
                this.prvWindow.ImportTrafficFormat = result;
                // The singleton receives the same collections and items as the result and is then
                // saved; the constructor restores from these values on the next opening.
                ImportTrafficFormatIni.Instance.ImportIdentificationTypes = result.ImportIdentificationTypes;
                ImportTrafficFormatIni.Instance.ImportTrafficTypes = result.ImportTrafficTypes;
                ImportTrafficFormatIni.Instance.IsGregorian = result.IsGregorian;
                ImportTrafficFormatIni.Instance.RecordSeparatorTypeItem = result.RecordSeparatorTypeItem;
                ImportTrafficFormatIni.Instance.TimeFormatItem = result.TimeFormatItem;
                ImportTrafficFormatIni.Instance.DateFormatItem = result.DateFormatItem;
                ImportTrafficFormatIni.Instance.FieldSeparatorTypeItem = result.FieldSeparatorTypeItem;
                ImportTrafficFormatIni.Instance.Fields = result.Fields;
                ImportTrafficFormatIni.Instance.SaveData();
                // Setting DialogResult closes a window shown with ShowDialog and makes the guard
                // above block later Confirm or Cancel calls.
                this.prvWindow.DialogResult = true;
            }
        }
        public void Cancel()
        {
            // Same guard as Confirm: once a result is set, Cancel cannot undo it.
            if (!this.prvWindow.DialogResult.HasValue)
            {
                this.prvWindow.ImportTrafficFormat = null;
                this.prvWindow.DialogResult = false;
            }
        }
        /// <summary>
        /// Called through a row's RemoveEx with the row as sender; any sender that is not an
        /// ImportFieldItemEx is ignored.
        /// </summary>
        public void Remove(object sender, EventArgs args)
        {
            var itm = sender as ImportFieldItemEx;
            if (itm != null)
            {
                this.Fields.Remove(itm);
            }
        }
    }


    /// <summary>
    /// Property bag whose values are stored through PresentationEntity's GetValue and SetValue
    /// under each property's own name. The view model binds to it, and Confirm returns a new
    /// instance of it as the dialog's result.
    /// </summary>
    public class ImportTrafficFormat : PresentationEntity
    {
        public NameIDPair RecordSeparatorTypeItem { get { return this.GetValue<NameIDPair>("RecordSeparatorTypeItem"); } set { this.SetValue("RecordSeparatorTypeItem", value); } }
        public NameIDPair FieldSeparatorTypeItem { get { return this.GetValue<NameIDPair>("FieldSeparatorTypeItem"); } set { this.SetValue("FieldSeparatorTypeItem", value); } }
        public NameIDPair DateFormatItem { get { return this.GetValue<NameIDPair>("DateFormatItem"); } set { this.SetValue("DateFormatItem", value); } }
        public NameIDPair TimeFormatItem { get { return this.GetValue<NameIDPair>("TimeFormatItem"); } set { this.SetValue("TimeFormatItem", value); } }
        public bool IsGregorian { get { return this.GetValue<bool>("IsGregorian"); } set { this.SetValue("IsGregorian", value); } }
        public ObservableCollection<ImportFieldItem> Fields { get { return this.GetValue<ObservableCollection<ImportFieldItem>>("Fields"); } set { this.SetValue("Fields", value); } }
        public ObservableCollection<ImportTrafficType> ImportTrafficTypes { get { return this.GetValue<ObservableCollection<ImportTrafficType>>("ImportTrafficTypes"); } set { this.SetValue("ImportTrafficTypes", value); } }
        public ObservableCollection<ImportIdentificationType> ImportIdentificationTypes { get { return this.GetValue<ObservableCollection<ImportIdentificationType>>("ImportIdentificationTypes"); } set { this.SetValue("ImportIdentificationTypes", value); } }
    }

    /// <summary>
    /// Field row that can ask to be removed: RemoveEx raises RemoveItem with itself as sender and
    /// null arguments, and does nothing when no handler is set.
    /// </summary>
    public class ImportFieldItemEx : ImportFieldItem
    {
        public EventHandler RemoveItem;
        public void RemoveEx()
        {
            this.RemoveItem?.Invoke(this, null);
        }
    }
}
