/*
 * Keeps per-culture texts as CultureText entries inside CultureTextList, stored in a dictionary
 * keyed by lowercased culture name. Setting Cultures creates the missing entries, gives them
 * border thicknesses and subscribes to them, so any entry's change is re-raised from the list.
 * ToString packs the texts into one string and SetString unpacks such a string into existing
 * entries, so cultures must be set before SetString can fill anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// Value holder whose setters raise PropertyChanged even when the value is unchanged;
    /// exceptions thrown by handlers are caught and dropped.
    /// </summary>
    public class CultureText : INotifyPropertyChanged
    {
        private string prvCulture, prvText;
        private System.Windows.Thickness prvCultureThickness, prvTextThickness;
        public event PropertyChangedEventHandler PropertyChanged;

        public string Culture
        {
            get { return prvCulture; }
            set
            {
                prvCulture = value;
                try
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Culture"));
                }
                catch { }
            }
        }

        public string Text
        {
            get { return prvText; }
            set
            {
                prvText = value;
                try
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Text"));
                }
                catch { }
            }
        }
        public System.Windows.Thickness CultureThickness
        {
            get { return prvCultureThickness; }
            set
            {
                prvCultureThickness = value;
                try
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CultureThickness"));
                }
                catch { }
            }
        }
        public System.Windows.Thickness TextThickness
        {
            get { return prvTextThickness; }
            set
            {
                prvTextThickness = value;
                try
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TextThickness"));
                }
                catch { }
            }
        }

    }

    class CultureTextList : System.Collections.Specialized.INotifyCollectionChanged, INotifyPropertyChanged, System.Collections.IEnumerable
    {
        /// <summary>
        /// Keys are lowercased while each CultureText keeps the name as given; every lookup
        /// lowercases its argument, so lookups ignore case.
        /// </summary>
        private Dictionary<string, CultureText> prvCultureTexts;
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        public CultureTextList()
            : base()
        {

            prvCultureTexts = new Dictionary<string, CultureText>();
        }

        /// <summary>
        /// Position follows the dictionary's enumeration order, which GetEnumerator also uses; an
        /// out-of-range index makes the getter return null and the setter do nothing.
        /// </summary>
        public CultureText this[int index]
        {
            get
            {
                try
                {
                    return prvCultureTexts.ElementAt(index).Value;
                }
                catch { }
                return null;
            }
            set
            {
                try
                {
                    var parameter = prvCultureTexts.ElementAt(index);
                    prvCultureTexts[parameter.Key] = value;
                }
                catch { }
            }
        }
        public CultureText this[string Culture]
        {
            get
            {
                if (prvCultureTexts.ContainsKey(Culture.ToLower()))
                {
                    return prvCultureTexts[Culture.ToLower()];
                }
                else
                    return null;
            }
            // Only replaces an existing entry; an unknown culture is ignored, so new cultures come
            // only through Cultures.
            set
            {

                if (prvCultureTexts.ContainsKey(Culture.ToLower()))
                {
                    prvCultureTexts[Culture.ToLower()] = value;
                }
            }
        }
        public int Count
        {
            get { return prvCultureTexts.Count; }
        }
        public ICollection<string> Cultures
        {
            get
            {
                // Returns a copy of the lowercased keys, so editing the returned list does not
                // change the entries.
                return prvCultureTexts.Keys.ToList();
            }
            // Adds cultures not already present and never removes any; a null item or null value
            // throws, which is caught, keeping the entries added so far and raising no Reset.
            set
            {
                try
                {
                    foreach (var item in value)
                    {

                        if (!prvCultureTexts.ContainsKey(item.ToLower()))
                        {
                            CultureText parameter = new CultureText() { Culture = item };
                            parameter.CultureThickness = new System.Windows.Thickness(1, 1, 0, 0);
                            parameter.TextThickness = new System.Windows.Thickness(0, 1, 0, 0);
                            // Only the first entry lacks a top edge: setting {"en", "de"} on an
                            // empty list gives en (1,0,0,0)/(0,0,0,0) and de (1,1,0,0)/(0,1,0,0).
                            if (prvCultureTexts.Count == 0)
                            {
                                parameter.CultureThickness = new System.Windows.Thickness(1, 0, 0, 0);
                                parameter.TextThickness = new System.Windows.Thickness(0, 0, 0, 0);
                            }
                            // This subscription lets CultureText_PropertyChanged forward the
                            // entry's changes to the list's listeners.
                            parameter.PropertyChanged += CultureText_PropertyChanged;
                            prvCultureTexts.Add(item.ToLower(), parameter);
                        }
                    }
                    CollectionChanged?.Invoke(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
                }
                catch { }
            }
        }
        public bool ContainsCulture(string Culture)
        {
            return prvCultureTexts.ContainsKey(Culture.ToLower());
        }
        public bool Remove(string Culture)
        {
            return prvCultureTexts.Remove(Culture.ToLower());
        }

        public override string ToString()
        {
            try
            {
                // Two or more entries become XML, e.g. en "Hi" and de "Hallo" give root rs with
                // children en and de holding those texts; one entry yields its bare text, none
                // yields null.
                if (prvCultureTexts.Count > 1)
                {
                    var parameter = new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("rs", prvCultureTexts.Select(n => new System.Xml.Linq.XElement(n.Value.Culture, n.Value.Text)).ToArray()));
                    return parameter.ToString();
                }
                else if (prvCultureTexts.Count > 0)
                {
                    return prvCultureTexts[prvCultureTexts.Keys.First()].Text;
                }
                return null;
            }
            catch
            {
            }
            // Reached when building the XML throws, for example when a Culture is not a valid XML
            // element name.
            return null;
        }
        /// <summary>
        /// Text that parses as XML updates the existing entries named by its child elements; text
        /// that does not parse is treated as one plain text.
        /// </summary>
        public void SetString(string text, string defaultCulture)
        {
            if (prvCultureTexts == null)
            {
                prvCultureTexts = new Dictionary<string, CultureText>();
            }
            bool needDefault = true;
            try
            {

                var xelement = System.Xml.Linq.XElement.Parse(text);
                foreach (var parameter in xelement.Elements())
                {
                    if (prvCultureTexts.ContainsKey(parameter.Name.LocalName.ToLower()))
                    {
                        var item = prvCultureTexts[parameter.Name.LocalName.ToLower()];
                        // Skipping equal texts avoids a PropertyChanged that the setter would
                        // otherwise raise on every assignment.
                        if (item.Text != parameter.Value)
                        {
                            item.Text = parameter.Value;

                        }
                    }



                }

            }
            catch
            {
                // A parse failure, including null text, marks the input as plain text; needDefault
                // false is what routes it to the default culture below.
                needDefault = false;
            }
            if (!needDefault)
            {
                // Plain text goes to the default culture only if it already has an entry, e.g.
                // "Hello" with default "EN" sets entry "en"; otherwise the text is dropped.
                if (prvCultureTexts.ContainsKey(defaultCulture.ToLower()))
                {
                    prvCultureTexts[defaultCulture.ToLower()].Text = text;
                }
            }
        }

        private void CultureText_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // The child's args are passed on unchanged with the list as sender, so listeners learn
            // the property name but not which entry changed.
            PropertyChanged?.Invoke(this, e);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return prvCultureTexts.Values.GetEnumerator();
        }
    }
}
