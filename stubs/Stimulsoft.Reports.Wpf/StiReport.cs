// Stand-in for Stimulsoft Reports (package Stimulsoft.Reports.Wpf, commercial, not served):
// StiReport keeps the template, business objects and variables the caller gives it. A packed
// report is this stand-in's template XML (see LoadPackedReport), read into pages, bands and
// components. There is no renderer or viewer: Render marks it rendered, Show and ShowWithWpf show nothing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        private readonly Dictionary<string, object> prvVariables = new Dictionary<string, object>();

        public Dictionary<string, object> BusinessObjects { get; } = new Dictionary<string, object>();
        public string Template { get; private set; }
        public bool IsCompiled { get; private set; }
        public List<StiPage> Pages { get; } = new List<StiPage>();
        public bool IsRendered { get; private set; }

        public object this[string name]
        {
            get => prvVariables.TryGetValue(name, out var value) ? value : null;
            set => prvVariables[name] = value;
        }

        public void RegBusinessObject(string name, object value) => BusinessObjects[name] = value;

        public void Load(string path) => Template = File.ReadAllText(path.Replace('\\', Path.DirectorySeparatorChar));

        /// <summary>
        /// Loads a template: &lt;Report&gt;&lt;Page Name&gt; with HeaderBand, DataBand and
        /// FooterBand children, each holding Text components (Name, Left, Top, Width,
        /// Height and Text).
        /// </summary>
        public void LoadPackedReport(string packedReport)
        {
            Template = packedReport;
            Pages.Clear();
            foreach (var pageElement in XElement.Parse(packedReport).Elements("Page"))
            {
                var page = Read<StiPage>(pageElement);
                foreach (var bandElement in pageElement.Elements())
                {
                    StiBand band;
                    switch (bandElement.Name.LocalName)
                    {
                        case "HeaderBand": band = Read<StiHeaderBand>(bandElement); break;
                        case "DataBand": band = Read<StiDataBand>(bandElement); break;
                        case "FooterBand": band = Read<StiFooterBand>(bandElement); break;
                        default: throw new InvalidDataException("Unknown band " + bandElement.Name.LocalName);
                    }
                    foreach (var textElement in bandElement.Elements("Text"))
                        band.Components.Add(Read<StiComponent>(textElement));
                    page.Components.Add(band);
                }
                Pages.Add(page);
            }
        }

        public void Compile() => IsCompiled = true;

        /// <summary>No renderer here: marks the report rendered.</summary>
        public void Render() => IsRendered = true;

        public void Show()
        {
        }

        public void ShowWithWpf(bool modal = true)
        {
        }

        private static T Read<T>(XElement element) where T : StiComponent, new()
        {
            return new T
            {
                Name = (string)element.Attribute("Name"),
                Text = (string)element.Attribute("Text"),
                Left = (double?)element.Attribute("Left") ?? 0,
                Top = (double?)element.Attribute("Top") ?? 0,
                Width = (double?)element.Attribute("Width") ?? 0,
                Height = (double?)element.Attribute("Height") ?? 0
            };
        }
    }
}
