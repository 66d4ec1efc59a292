/*
 * Provides XAML markup extensions and value converters for WPF bindings. Lists of NameIDPair are
 * built by splitting a static string property, cached per resource name, and then used as item
 * sources or looked up by ID or name. MarkupExtension<T> captures the XAML target, root object and
 * type resolver before delegating to ProvideValueOverride, so subclasses can read that context.
 * The two ConverterExtension bases return themselves as the IValueConverter and split the
 * converter parameter into an array before calling the typed Convert and ConvertBack. Other
 * converters hash or mask strings, decode image bytes, map IDs to items, and pick one item from a
 * collection.
 */
using Minolin.Presentation.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xaml;

namespace Minolin.Presentation.Markup
{
    public enum HashType
    {
        SHA1,
        SHA256,
        HMACSHA1,
        HMACSHA256
    }

    public enum SortOrder { None, Ascending, Descending };

    public enum ExtractType { Sequential, Custom }

    /// <summary>
    /// Turns delimited text held in static properties into NameIDPair lists and caches them
    /// process-wide by resource name.
    /// </summary>
    public static class ResourceUtility
    {
        /// <summary>
        /// Keyed only by resource name, so two types with a property of the same name share one
        /// cached list.
        /// </summary>
        private static Dictionary<string, List<NameIDPair>> NameIDPairs = new Dictionary<string, List<NameIDPair>>();
        private static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> Types = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

        /// <summary>
        /// Reads the named static property of type, splits its text on separator and builds pairs.
        /// With Sequential, "A/B/C" and baseID 1 gives (1,A),(2,B),(3,C). With Custom,
        /// "Red/3/Blue/7" gives (3,Red),(7,Blue). Returns an empty list when the property is
        /// absent.
        /// </summary>
        public static List<NameIDPair> CreateNameIDPair(Type type, string resourecName, ExtractType extractType = ExtractType.Sequential, char separator = '/', int baseID = 1)
        {
            List<NameIDPair> nameIDPair = null;
            if (NameIDPairs.ContainsKey(resourecName))
            {
                nameIDPair = NameIDPairs[resourecName];
                NameIDPair key = nameIDPair[0];
                // A cached Sequential list is renumbered in place when baseID differs from its
                // first ID; the same NameIDPair objects are shared, so every earlier caller sees
                // the new IDs.
                if (extractType == ExtractType.Sequential && key.ID != baseID)
                {
                    int id = baseID;
                    foreach (NameIDPair item in nameIDPair)
                    {
                        item.ID = id++;
                    }
                }
                return nameIDPair;
            }

            nameIDPair = new List<NameIDPair>();
            Dictionary<string, PropertyInfo> properties = GetTypeMetatData(type);
            if (properties.ContainsKey(resourecName))
            {
                string data = properties[resourecName].GetValue(null, null).ToString();
                string[] strArrayX = data.Split(separator);
                switch (extractType)
                {
                    case ExtractType.Custom:
                        {
                            // Words alternate between a name and its ID; a trailing name with no
                            // ID after it adds nothing.
                            bool isName = true;
                            string name = null;
                            foreach (string word in strArrayX)
                            {
                                if (isName)
                                {
                                    name = word;
                                }
                                else
                                {
                                    int id;
                                    if (int.TryParse(word, out id))
                                    {
                                        nameIDPair.Add(new NameIDPair(id, name));
                                    }
                                    else
                                    {
                                        // Stops at the first ID that is not an integer, so
                                        // "A/1/B/x/C/3" yields only (1,A).
                                        break;
                                    }
                                }
                                isName = !isName;
                            }
                        }
                        break;
                    case ExtractType.Sequential:
                        {
                            int id = baseID;
                            foreach (string word in strArrayX)
                            {
                                nameIDPair.Add(new NameIDPair(id, word));
                                id++;
                            }
                        }
                        break;
                }
            }
            // Empty results are not cached, so a missing or empty resource is looked up again on
            // the next call.
            if (nameIDPair.Count > 0)
            {
                NameIDPairs.Add(resourecName, nameIDPair);
            }
            return nameIDPair;
        }

        /// <summary>
        /// Returns the entry from Types when one exists; otherwise reflects all public and
        /// non-public static properties of type, keyed by property name.
        /// </summary>
        public static Dictionary<string, PropertyInfo> GetTypeMetatData(Type type)
        {
            Dictionary<string, PropertyInfo> properties;
            if (Types.ContainsKey(type))
            {
                properties = Types[type];
            }
            else
            {
                properties = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).ToDictionary(n => n.Name, m => m);
            }
            return properties;
        }
    }

    /// <summary>
    /// Base for markup extensions: ProvideValue records the XAML context, then asks the subclass
    /// for the value through ProvideValueOverride.
    /// </summary>
    public abstract class MarkupExtension<T> : MarkupExtension where T : class
    {
        private IXamlTypeResolver prvTypeResolver;

        protected abstract T ProvideValueOverride();

        protected object TargetObject { get; private set; }

        protected object TargetProperty { get; private set; }

        protected object RootObject { get; private set; }

        protected bool IsMarkupExtension { get; private set; }

        /// <summary>
        /// Returns null when no resolver was captured or when resolving throws; usable only after
        /// ProvideValue has run.
        /// </summary>
        protected virtual Type ResolveType(string xamlTypeName)
        {
            if (prvTypeResolver != null)
            {
                try
                {
                    return prvTypeResolver.Resolve(xamlTypeName);
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// Sealed so the service lookups always happen before ProvideValueOverride; a service that
        /// is not offered leaves its property as it was.
        /// </summary>
        public sealed override object ProvideValue(IServiceProvider serviceProvider)
        {
            IsMarkupExtension = true;

            var provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (provideValueTarget != null)
            {
                this.TargetObject = provideValueTarget.TargetObject;
                this.TargetProperty = provideValueTarget.TargetProperty;
            }

            var rootObjectProvider = serviceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider;
            if (rootObjectProvider != null)
            {
                this.RootObject = rootObjectProvider.RootObject;
            }

            this.prvTypeResolver = serviceProvider.GetService(typeof(IXamlTypeResolver)) as IXamlTypeResolver;
            return this.ProvideValueOverride();
        }
    }

    /// <summary>
    /// Typed converter base: the WPF-facing IValueConverter methods check the requested type, route
    /// nulls, cast and then call the typed overrides.
    /// </summary>
    public abstract class ConverterExtension<Tsource, Ttarget> : MarkupExtension<IValueConverter>, IValueConverter
    {
        protected abstract Ttarget Convert(Tsource value, object[] parameters, CultureInfo culture);

        protected abstract Tsource ConvertBack(Ttarget value, object[] parameters, CultureInfo culture);

        /// <summary>
        /// When the extension is placed in a binding's Converter, the XAML target object is that
        /// Binding; otherwise this is null.
        /// </summary>
        protected Binding TargetObject => base.TargetObject as Binding;

        protected virtual Ttarget ConvertNull(object[] parameters, CultureInfo culture)
        {
            return default(Ttarget);
        }

        protected virtual Tsource ConvertBackNull(object[] parameters, CultureInfo culture)
        {
            return default(Tsource);
        }

        /// <summary>
        /// Null gives null, a non-string gives a one-element array, and a string is split on
        /// semicolons, so "a;b" gives ["a","b"].
        /// </summary>
        protected virtual object[] ResolveParameters(object parameter, Type targetType, CultureInfo culture)
        {
            if (parameter == null)
            {
                return null;
            }
            var prm = parameter as string;
            if (prm == null)
            {
                return new[] { parameter };
            }
            var parameters = prm.Split(';');
            return parameters;
        }

        protected sealed override IValueConverter ProvideValueOverride()
        {
            this.Initialize();
            return this;
        }

        protected virtual void Initialize() { }

        #region IValueConverter Members

        /// <summary>
        /// targetType must be exactly Ttarget or this throws, so a binding asking for a base type
        /// or a nullable form of it fails.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var type = typeof(Ttarget);
            if (targetType != type)
            {
                throw new InvalidOperationException("Type mismatch");
            }
            // A null cannot be cast to a value type, so when either side is a value type a null
            // goes to ConvertNull; with two reference types the null is passed through the cast to
            // Convert.
            if ((type.IsValueType || typeof(Tsource).IsValueType) && value == null)
            {
                return this.ConvertNull(this.ResolveParameters(parameter, targetType, culture), culture);
            }
            return this.Convert((Tsource)value, this.ResolveParameters(parameter, targetType, culture), culture);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var type = typeof(Tsource);
            if (targetType != type)
            {
                throw new InvalidOperationException("Type mismatch");
            }
            // Same routing as Convert with the roles swapped: the target must be exactly Tsource
            // and nulls go to ConvertBackNull.
            if ((type.IsValueType || typeof(Ttarget).IsValueType) && value == null)
            {
                return this.ConvertBackNull(this.ResolveParameters(parameter, targetType, culture), culture);
            }
            return this.ConvertBack((Ttarget)value, this.ResolveParameters(parameter, targetType, culture), culture);
        }

        #endregion
    }

    /// <summary>
    /// Untyped converter base: values pass through unchanged and only the parameter is split into
    /// strings.
    /// </summary>
    public abstract class ConverterExtension : MarkupExtension<IValueConverter>, IValueConverter
    {
        protected abstract object Convert(object value, Type targetType, string[] parameters, CultureInfo culture);

        protected abstract object ConvertBack(object value, Type targetType, string[] parameters, CultureInfo culture);

        protected Binding TargetObject => base.TargetObject as Binding;

        /// <summary>
        /// Unlike the typed base, null gives an empty array, and a non-string parameter is turned
        /// into text with ToString.
        /// </summary>
        protected virtual string[] ResolveParameters(object parameter, Type targetType, CultureInfo culture)
        {
            if (parameter == null)
            {
                return new string[0];
            }
            var prm = parameter as string;
            if (prm != null)
            {
                return prm.Split(this.ParamSeperator);
            }
            return new string[] { parameter.ToString() };
        }

        /// <summary>
        /// Overridable delimiter used by ResolveParameters when splitting a string parameter.
        /// </summary>
        protected virtual char ParamSeperator => ';';

        protected sealed override IValueConverter ProvideValueOverride()
        {
            this.Initialize();
            return this;
        }

        protected virtual void Initialize() { }

        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.Convert(value, targetType, this.ResolveParameters(parameter, targetType, culture), culture);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.ConvertBack(value, targetType, this.ResolveParameters(parameter, targetType, culture), culture);
        }

        #endregion
    }

    /// <summary>
    /// An ID with a display name; items of the lists built by ResourceUtility.
    /// </summary>
    [Serializable]
    public class NameIDPair
    {
        public NameIDPair(int id, string name)
        {
            this.ID = id;
            this.Name = name;
        }

        /// <summary>
        /// Settable inside the assembly so cached lists can be renumbered in place.
        /// </summary>
        public int ID { get; internal set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            if (Name == null)
            {
                return "<Null>";
            }
            return Name;
        }
    }

    /// <summary>
    /// Masks a stored hash for display and turns entered text into a hash on the way back.
    /// </summary>
    public class HashConverter : ConverterExtension<byte[], string>
    {
        /// <summary>
        /// Hashes the UTF-8 bytes of value with the chosen algorithm; the HMAC variants are built
        /// with an empty key.
        /// </summary>
        public static byte[] ComputeHash(string value, HashType hashType = HashType.SHA1)
        {
            HashAlgorithm algorithm = null;

            switch (hashType)
            {
                case HashType.SHA1:
                    algorithm = new SHA1Managed();
                    break;
                case HashType.SHA256:
                    algorithm = new SHA256Managed();
                    break;
                case HashType.HMACSHA1:
                    algorithm = new HMACSHA1(new byte[0]);
                    break;
                case HashType.HMACSHA256:
                    algorithm = new HMACSHA256(new byte[0]);
                    break;
            }

            return algorithm.ComputeHash(Encoding.UTF8.GetBytes(value.ToString()));
        }

        public HashType HashType { get; set; }

        /// <summary>
        /// The hash itself is never shown; any non-null value displays as a fixed row of asterisks.
        /// </summary>
        protected override string Convert(byte[] value, object[] parameters, CultureInfo culture)
        {
            if (value == null) return null;
            return "*******************";
        }

        /// <summary>
        /// Null or empty text gives null instead of a hash of an empty string.
        /// </summary>
        protected override byte[] ConvertBack(string value, object[] parameters, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            return ComputeHash(value, HashType);
        }
    }

    /// <summary>
    /// Decodes image bytes into an ImageSource; ConvertBack always returns null.
    /// </summary>
    public class ImageConverter : ConverterExtension<byte[], ImageSource>
    {
        public ImageSource EmptyImage { get; set; }

        /// <summary>
        /// Bytes are handed to BitmapImage through a MemoryStream between BeginInit and EndInit;
        /// null bytes give null.
        /// </summary>
        protected override ImageSource Convert(byte[] value, object[] parameters, CultureInfo culture)
        {
            BitmapImage image = null;
            if (value == null)
            {
                if (TargetObject == null)
                {
                    image = null;
                }
            }
            else
            {
                image = new BitmapImage();
                var stream = new MemoryStream(value, 0, value.Length);
                image.BeginInit();
                image.StreamSource = stream;
                image.EndInit();
            }
            return image;
        }

        /// <summary>
        /// Runs from ProvideValueOverride; when used inside a Binding, EmptyImage becomes its
        /// fallback and null value, so a null or failed conversion shows EmptyImage.
        /// </summary>
        protected override void Initialize()
        {
            if (TargetObject != null)
            {
                var binding = TargetObject;
                binding.FallbackValue = EmptyImage;
                binding.TargetNullValue = EmptyImage;
            }
        }

        protected override byte[] ConvertBack(ImageSource value, object[] parameters, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Maps an ID to the matching item of a collection, or to that item's NamePath value, and maps
    /// a selected item back to its ID.
    /// </summary>
    public class ItemConverter : MarkupExtension<ItemConverter>, IValueConverter
    {
        private PropertyInfo prvIdProperty, prvNameProperty;

        public string IdPath { get; set; }

        public string NamePath { get; set; }

        public object Source { get; set; }

        /// <summary>
        /// The collection comes from the target ItemsControl's ItemsSource when Source is null,
        /// from a static property when Source is a PropertyInfo, or from Source itself.
        /// </summary>
        private IEnumerable Prepare()
        {
            IEnumerable items = null;
            if (Source == null)
            {
                var ic = TargetObject as ItemsControl;
                if (ic != null)
                {
                    items = ic.ItemsSource;
                }
            }
            else
            {
                if (Source is PropertyInfo)
                {
                    items = ((PropertyInfo)Source).GetValue(null, null) as IEnumerable;
                }
                else
                {
                    items = Source as IEnumerable;
                }
            }

            // Properties are looked up on the collection's first generic argument, so List<T>
            // works while arrays and non-generic collections leave them null; once prvIdProperty
            // is set they are not looked up again.
            if (items != null && prvIdProperty == null)
            {
                var args = items.GetType().GetGenericArguments();
                if (args.Length > 0)
                {
                    if (IdPath != null)
                    {
                        prvIdProperty = args[0].GetProperty(IdPath);
                    }
                    if (NamePath != null)
                    {
                        prvNameProperty = args[0].GetProperty(NamePath);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Returns null when no ID property or collection is available or no item matches.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;
            var items = this.Prepare();

            if (prvIdProperty != null && items != null)
            {
                // The incoming value is converted to the ID type, with Nullable unwrapped; for an
                // int? ID, "5" becomes 5, and a failed conversion becomes null and so matches only
                // a null ID.
                if (value != null && value.GetType() != prvIdProperty.PropertyType)
                {
                    var type = prvIdProperty.PropertyType;
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        type = type.GetGenericArguments()[0];
                    }
                    try
                    {
                        value = System.Convert.ChangeType(value, type, null);
                    }
                    catch
                    {
                        value = null;
                    }
                }
                // Linear search that stops at the first item whose ID equals value.
                foreach (var item in items)
                {
                    if (object.Equals(value, prvIdProperty.GetValue(item, null)))
                    {
                        if (prvNameProperty == null)
                        {
                            result = item;
                        }
                        else
                        {
                            result = prvNameProperty.GetValue(item, null);
                        }
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Prepare runs only to fill prvIdProperty; the returned ID is read from the value passed
        /// in, not looked up in the collection.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Prepare();
            object result = null;
            if (prvIdProperty != null && value != null)
            {
                result = prvIdProperty.GetValue(value, null);
            }
            return result;
        }

        protected override ItemConverter ProvideValueOverride()
        {
            return this;
        }
    }

    /// <summary>
    /// Supplies a NameIDPair list from ResourceUtility directly in XAML; the constructor defaults
    /// match CreateNameIDPair's.
    /// </summary>
    public class ResourceDataSource : MarkupExtension<List<NameIDPair>>
    {
        public ResourceDataSource()
        {
            Seperator = '/';
            BaseID = 1;
        }

        public virtual ExtractType ExtractType { get; set; }

        public virtual char Seperator { get; set; }

        public virtual int BaseID { get; set; }

        public string ResourceName { get; set; }

        public Type ResourceType { get; set; }

        protected override List<NameIDPair> ProvideValueOverride()
        {
            // When bound to an ItemsControl's ItemsSource, DisplayMemberPath is set so each item
            // shows its Name.
            if (TargetObject is ItemsControl && ((DependencyProperty)TargetProperty).Name == "ItemsSource")
            {
                ((ItemsControl)TargetObject).DisplayMemberPath = "Name";
            }
            return ResourceUtility.CreateNameIDPair(ResourceType, ResourceName, ExtractType, Seperator, BaseID);
        }
    }

    /// <summary>
    /// Converts between an ID and its NameIDPair from a resource list, also mapping to a bool where
    /// ID 1 means true.
    /// </summary>
    public class ResourceDataSourceConverter : ConverterExtension
    {
        public ResourceDataSourceConverter()
        {
            Seperator = '/';
            BaseID = 1;
        }

        public virtual ExtractType ExtractType { get; set; }

        public virtual char Seperator { get; set; }

        public virtual int BaseID { get; set; }

        public string ResourceName { get; set; }

        public Type ResourceType { get; set; }

        protected override object Convert(object value, Type targetType, string[] parameters, CultureInfo culture)
        {
            // Convert.ToInt32 accepts numbers, numeric strings and bools, so true looks up ID 1;
            // with no match the result is null.
            int index = System.Convert.ToInt32(value);
            var list = ResourceUtility.CreateNameIDPair(ResourceType, ResourceName, ExtractType, Seperator, BaseID);
            var item = list?.FirstOrDefault(n => n.ID == index);
            return item;
        }

        protected override object ConvertBack(object value, Type targetType, string[] parameters, CultureInfo culture)
        {
            var list = ResourceUtility.CreateNameIDPair(ResourceType, ResourceName, ExtractType, Seperator, BaseID);

            // A NameIDPair gives its ID, or ID == 1 when the target is bool.
            if (value is NameIDPair)
            {
                if (targetType == typeof(bool))
                {
                    return ((NameIDPair)value).ID == 1;
                }
                return ((NameIDPair)value).ID;
            }
            var text = value?.ToString();
            // Text is matched by Name; for a bool target a match with ID 1 gives true, another
            // match false, and no match null.
            if (targetType == typeof(bool))
            {
                var id = list?.FirstOrDefault(n => n.Name == text)?.ID;
                if (id == null)
                {
                    return null;
                }
                return id == 1;
            }
            return list?.FirstOrDefault(n => n.Name == text)?.ID;
        }
    }

    /// <summary>
    /// Picks the first item of a collection whose Path property equals Value, at XAML load time.
    /// </summary>
    public class Selector : MarkupExtension<object>
    {
        /// <summary>
        /// Shared by every Selector; an instance uses these only when its own Source is unset.
        /// </summary>
        private static IEnumerable SourcePrivate;
        private static Type ElementTypePrivate;

        private IEnumerable prvSource;
        private Type prvElementType;

        /// <summary>
        /// Only generic collections are accepted; any other value clears the shared source and
        /// element type.
        /// </summary>
        public static IEnumerable SourceEnumerable
        {
            set
            {
                ElementTypePrivate = null;
                SourcePrivate = null;
                if (value != null)
                {
                    var type = value.GetType();
                    if (type.IsGenericType)
                    {
                        ElementTypePrivate = type.GetGenericArguments()[0];
                        SourcePrivate = value;
                    }
                }
            }
        }

        public IEnumerable Source
        {
            set
            {
                prvElementType = null;
                prvSource = null;
                if (value != null)
                {
                    var type = value.GetType();
                    if (type.IsGenericType)
                    {
                        prvElementType = type.GetGenericArguments()[0];
                        prvSource = value;
                    }
                }
            }
            get
            {
                if (prvSource == null) return SourcePrivate;
                return prvSource;
            }
        }

        private Type ElementType
        {
            get
            {
                if (prvElementType == null) return ElementTypePrivate;
                return prvElementType;
            }
        }

        public string Path { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Value text is converted to the property's type with Convert.ChangeType, so Path "ID" and
        /// Value "2" on an int ID look for 2; with Value empty the search is for a null property
        /// value.
        /// </summary>
        protected override object ProvideValueOverride()
        {
            var source = Source;
            var elementType = ElementType;
            PropertyInfo propertyInfo = null;
            if (elementType != null && !string.IsNullOrEmpty(Path))
            {
                propertyInfo = elementType.GetProperty(Path);
            }
            object value = null;
            if (!string.IsNullOrEmpty(Value) && propertyInfo != null)
            {
                value = System.Convert.ChangeType(Value, propertyInfo.PropertyType, null);
            }
            // Returns the first match, or null when the source is null or nothing matches.
            if (source != null)
            {
                foreach (var item in source)
                {
                    if (object.Equals(propertyInfo.GetValue(item, null), value))
                    {
                        return item;
                    }
                }
            }

            return null;
        }
    }
}
