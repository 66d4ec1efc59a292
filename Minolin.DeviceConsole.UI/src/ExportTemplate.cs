/*
 * Holds the settings of a text export: date and time formats, record and field separators, an
 * ordered list of output fields and a code for each record type. A static constructor fills shared
 * lookup lists once. Each template constructor then takes its starting selections from those
 * lists, so the lists must be filled before any template is built. Field and CustomType carry the
 * per-item settings. Value properties read and write through GetValue and SetValue, keyed by their
 * own name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Solmevel;
using Solmevel.Presentation;
using Solmevel.Presentation.Controls;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Markup;

namespace Minolin.DeviceConsole.UI
{
   [Serializable]
   public class ExportTemplate : PresentationEntity
   {
      /// <summary>
      /// These lists are readonly only as references. Their contents are shared by every template,
      /// so adding to one changes the choices that all instances see.
      /// </summary>
      public static readonly List<string> DateFormats = new List<string>();

      public static readonly List<NameIDPair> TimeFormatTypes = new List<NameIDPair>();

      public static readonly List<NameIDPair> RecordSeparatorTypes;

      public static readonly List<NameIDPair> FieldSeparatorTypes;

      /// <summary>
      /// This string and RecordSeparatorTypesStatic share their first six characters and differ
      /// only in the last one: '\0' here and '\n' in the record string.
      /// </summary>
      public static readonly string FieldSeparatorTypesStatic = ",;\t*-_\0";

      public static readonly string RecordSeparatorTypesStatic = ",;\t*-_\n";

      /// <summary>
      /// Runs once, before the first instance is built or any static member is read, so the
      /// instance constructor can safely call First and Last on these lists.
      /// </summary>
      static ExportTemplate()
      {
         // Eight patterns: the first four use slashes and the last four repeat them without
         // separators. Each set covers month-day and day-month order, each with four-digit and
         // two-digit years.
         DateFormats.Add("yyyy/MM/dd");
         DateFormats.Add("yy/MM/dd");
         DateFormats.Add("yyyy/dd/MM");
         DateFormats.Add("yy/dd/MM");

         DateFormats.Add("yyyyMMdd");
         DateFormats.Add("yyMMdd");
         DateFormats.Add("yyyyddMM");
         DateFormats.Add("yyddMM");

         // IDs run from 1 to 3, and the third entry's name comes from resources rather than a
         // pattern string.
         TimeFormatTypes.Add(new NameIDPair(1, "HH:mm:ss"));
         TimeFormatTypes.Add(new NameIDPair(2, "HH:mm"));
         TimeFormatTypes.Add(new NameIDPair(3, Resources.ToMinutes));

         RecordSeparatorTypes = ResourceUtility.CreateNameIDPair(typeof(Resources), nameof(RecordSeparatorTypes), default(ExtractType), '/', 1);

         FieldSeparatorTypes = ResourceUtility.CreateNameIDPair(typeof(Resources), nameof(FieldSeparatorTypes), default(ExtractType), '/', 1);
      }
      public ExportTemplate()
      {
         // A new template starts on the first time format, which has ID 1 and the pattern
         // "HH:mm:ss".
         SelectedTimeFormatType = TimeFormatTypes.First();

         // Last throws if the resource list is empty, and First throws if no field separator has
         // ID 1, so either case stops construction.
         SelectedRecordSeparatorType = RecordSeparatorTypes.Last();
         SelectedFieldSeparatorType = FieldSeparatorTypes.First(n => n.ID == 1);

         TimeFormatText = TimeFormatTypes.First().Name;

         RecordSeparatorText = RecordSeparatorTypes.First().Name;
         FieldSeparatorText = RecordSeparatorTypes.First().Name;

         // Starts as "yyyy/MM/dd", the first pattern added by the static constructor.
         DateFormatText = DateFormats.First();

         SelectedRecordSeparatorType = RecordSeparatorTypes.Last();
         SelectedFieldSeparatorType = FieldSeparatorTypes.First(n => n.ID == 1);

         // List order is not ID order (1, 3, 2, 4, 0, ...), so code that needs a given field must
         // match on ID, not position. Fields that omit IsOutput keep false, so only IDs 1, 3, 2,
         // 4, 0, 6 and 11 start with output on. ID 0, named "99", is the only default field that
         // can be removed and renamed.
         Fields = new ObservableCollection<Field> {
            new Field { ID = 1, CharCount = 10, FillChar = "0", IsOutput = true, LeftText = "\"", RightText = "\"", LeftToRight = true, IsRemoveEnabled = false, IsFieldNameReadOnly = true, Name = Resources.PersonnelCode},
            new Field { ID = 3, CharCount = 0, IsOutput = true, LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true,Name = Resources.Time},
            new Field { ID = 2, CharCount = 0, IsOutput = true, LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true,Name = Resources.Date},
            new Field { ID = 4, CharCount = 0, IsOutput = true, LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true,Name = Resources.TrafficType},
            new Field { ID = 0, CharCount = 0, IsOutput = true, LeftText = "\"", RightText = "\"", IsRemoveEnabled = true, IsFieldNameReadOnly = false,Name = "99"},
            new Field { ID = 6, CharCount = 0, IsOutput = true, LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true,Name = Resources.DeviceName},
            new Field { ID = 5, CharCount = 0,                 LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true,Name = Resources.TrafficCode},
            new Field { ID = 7, CharCount = 0,                 LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true,Name = Resources.DateAndTime},
            new Field { ID = 8, CharCount = 0, LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true, Name = Resources.DeviceCode},
            new Field { ID = 9, CharCount = 0, LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true, Name = Resources.DeviceType},
            new Field { ID = 10, CharCount = 0, LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true, Name = Resources.FullName},
            new Field { ID = 11, CharCount = 0, IsOutput =true, LeftText = "\"", RightText = "\"", IsRemoveEnabled = false, IsFieldNameReadOnly = true, Name = Resources.IdentificationType},
         };

         CustomTypes = new List<CustomType>();
         // IDs and names of the record types are taken from TrafficTypes counted from 0, and the
         // code for each is looked up by the same ID in HexTrafficTypes (code/ID pairs). If an ID
         // has no code, First throws and the template cannot be built.
         var hex = ResourceUtility.CreateNameIDPair(typeof(Resources), "HexTrafficTypes", ExtractType.Custom, '/', 1);
         CustomTypesDictionary = new Dictionary<int, string>();
         foreach(var item in ResourceUtility.CreateNameIDPair(typeof(Resources), nameof(Resources.TrafficTypes), default(ExtractType), '/', 0))
         {
            var defaultValue = hex.First(n => n.ID == item.ID).Name;
            // CustomValue is left unset, so each type starts with only its default code.
            CustomTypes.Add(new CustomType() { TrafficTypeName = item.Name , ID = item.ID, DefaultValue = defaultValue });
            // Add throws on a repeated ID, so the TrafficTypes resource must give unique IDs. The
            // dictionary and CustomTypes then hold the same code for each ID.
            CustomTypesDictionary.Add(item.ID, defaultValue);
         }
      }
      /// <summary>
      /// The property name is the key passed to GetValue and SetValue, so renaming a property
      /// changes the key it reads and writes. The same holds for each property below.
      /// </summary>
      public string DateFormatText { get { return GetValue<string>(nameof(DateFormatText)); } set { SetValue(nameof(DateFormatText), value); } }

      public string TimeFormatText { get { return GetValue<string>(nameof(TimeFormatText)); } set { SetValue(nameof(TimeFormatText), value); } }

      public NameIDPair SelectedTimeFormatType { get { return GetValue<NameIDPair>(nameof(SelectedTimeFormatType)); } set { SetValue(nameof(SelectedTimeFormatType), value); } }

      public ObservableCollection<Field> Fields { get { return GetValue<ObservableCollection<Field>>(nameof(Fields)); } set { SetValue(nameof(Fields), value); } }

      public List<CustomType> CustomTypes { get { return GetValue<List<CustomType>>(nameof(CustomTypes)); } set { SetValue(nameof(CustomTypes), value); } }

      public Dictionary<int, string> CustomTypesDictionary { get { return GetValue<Dictionary<int, string>>(nameof(CustomTypesDictionary)); } set { SetValue(nameof(CustomTypesDictionary), value); } }


      public NameIDPair SelectedRecordSeparatorType { get { return GetValue<NameIDPair>(nameof(SelectedRecordSeparatorType)); } set { SetValue(nameof(SelectedRecordSeparatorType), value); } }

      public NameIDPair SelectedFieldSeparatorType { get { return GetValue<NameIDPair>(nameof(SelectedFieldSeparatorType)); } set { SetValue(nameof(SelectedFieldSeparatorType), value); } }

      /// <summary>
      /// The constructor never assigns this property or IsGregorian, so both return whatever
      /// GetValue gives for a key that was never set.
      /// </summary>
      public NameIDPair SelectedField { get { return GetValue<NameIDPair>(nameof(SelectedField)); } set { SetValue(nameof(SelectedField), value); } }

      public string FieldSeparatorText { get { return GetValue<string>(nameof(FieldSeparatorText)); } set { SetValue(nameof(FieldSeparatorText), value); } }

      public string RecordSeparatorText { get { return GetValue<string>(nameof(RecordSeparatorText)); } set { SetValue(nameof(RecordSeparatorText), value); } }

      public bool IsGregorian { get { return GetValue<bool>(nameof(IsGregorian)); } set { SetValue(nameof(IsGregorian), value); } }

   }

   [Serializable]
   public class Field : PresentationEntity
   {
      /// <summary>
      /// IsRemoveEnabled starts true here. Object initializers run after the constructor, which is
      /// how the default template turns it off for every field except ID 0.
      /// </summary>
      public Field()
      {
         IsRemoveEnabled = true;
      }

      public string Name { get { return GetValue<string>(nameof(Name)); } set { SetValue(nameof(Name), value); } }

      /// <summary>
      /// Only ID 1 gets a count of 10 with fill character "0" in the default template. The others
      /// use 0 and leave FillChar unset.
      /// </summary>
      public int CharCount { get { return GetValue<int>(nameof(CharCount)); } set { SetValue(nameof(CharCount), value); } }

      public bool LeftToRight { get { return GetValue<bool>(nameof(LeftToRight)); } set { SetValue(nameof(LeftToRight), value); } }

      public bool IsOutput { get { return GetValue<bool>(nameof(IsOutput)); } set { SetValue(nameof(IsOutput), value); } }

      public string FillChar { get { return GetValue<string>(nameof(FillChar)); } set { SetValue(nameof(FillChar), value); } }

      public string LeftText { get { return GetValue<string>(nameof(LeftText)); } set { SetValue(nameof(LeftText), value); } }

      public string RightText { get { return GetValue<string>(nameof(RightText)); } set { SetValue(nameof(RightText), value); } }

      public bool IsRemoveEnabled { get { return GetValue<bool>(nameof(IsRemoveEnabled)); } set { SetValue(nameof(IsRemoveEnabled), value); } }

      public bool IsFieldNameReadOnly { get { return GetValue<bool>(nameof(IsFieldNameReadOnly)); } set { SetValue(nameof(IsFieldNameReadOnly), value); } }

      /// <summary>
      /// A plain auto-property, not stored through SetValue like the other members. As a byte, it
      /// holds only 0 to 255.
      /// </summary>
      public byte ID { get; set; }

   }

   [Serializable]
   public class CustomType : PresentationEntity
   {
      /// <summary>
      /// A plain auto-property holding the resource ID, which is also the key used in
      /// CustomTypesDictionary.
      /// </summary>
      public int ID { get; set; }

      public string TrafficTypeName { get { return GetValue<string>(nameof(TrafficTypeName)); } set { SetValue(nameof(TrafficTypeName), value); } }

      public string DefaultValue { get { return GetValue<string>(nameof(DefaultValue)); } set { SetValue(nameof(DefaultValue), value); } }

      public string CustomValue { get { return GetValue<string>(nameof(CustomValue)); } set { SetValue(nameof(CustomValue), value); } }
   }
}
