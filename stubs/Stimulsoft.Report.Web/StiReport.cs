// Stand-in for Stimulsoft Reports.Web (Stimulsoft.Report.dll, commercial, not served): a report
// builds its data source, variables and pages from a template in the stand-in's own plain form
// (not Stimulsoft's file format), keeps its data and business objects; it neither compiles
// scripts nor renders pages.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        public StiDictionary Dictionary { get; } = new StiDictionary();
        public List<StiPage> Pages { get; } = new List<StiPage>();
        public Dictionary<string, object> BusinessObjects { get; } = new Dictionary<string, object>();
        public List<object> Data { get; } = new List<object>();
        public string Template { get; private set; }
        public bool CacheAllData { get; set; }
        public bool IsCompiled { get; private set; }
        public bool IsRendered { get; private set; }

        /// <summary>A variable of the compiled report.</summary>
        public object this[string name]
        {
            get { return Dictionary.Variables[name].ValueObject; }
            set { Dictionary.Variables[name].ValueObject = value; }
        }

        /// <summary>
        /// Reads a template in this stand-in's own plain form, one item a line ("#" starts a
        /// comment): "DataSource name", "Variable name", "Page name", or a component
        /// "Kind name parent width [text]", Kind being GroupHeaderBand, GroupFooterBand, DataBand,
        /// Panel or Text, the parent a page or a band or panel named above it.
        /// </summary>
        public void Load(string path)
        {
            Template = File.ReadAllText(path.Replace('\\', Path.DirectorySeparatorChar));
            var containers = new Dictionary<string, StiContainer>();
            foreach (var line in Template.Split('\n').Select(n => n.Trim()).Where(n => n.Length > 0 && !n.StartsWith("#")))
            {
                var parts = line.Split(new[] { ' ' }, 5);
                switch (parts[0])
                {
                    case "DataSource":
                        Dictionary.DataSources.Add(new StiDataSource { Name = parts[1] });
                        break;
                    case "Variable":
                        Dictionary.Variables.Add(new StiVariable { Name = parts[1] });
                        break;
                    case "Page":
                        Pages.Add(new StiPage { Name = parts[1] });
                        containers[parts[1]] = Pages[Pages.Count - 1];
                        break;
                    default:
                        var component = (StiComponent)System.Activator.CreateInstance(System.Type.GetType("Stimulsoft.Report.Components.Sti" + parts[0], true));
                        component.Name = parts[1];
                        component.Parent = containers[parts[2]];
                        component.Parent.Components.Add(component);
                        component.Width = double.Parse(parts[3], System.Globalization.CultureInfo.InvariantCulture);
                        if (component is StiSimpleText)
                            ((StiSimpleText)component).Text = parts.Length > 4 ? parts[4] : null;
                        if (component is StiContainer)
                            containers[parts[1]] = (StiContainer)component;
                        break;
                }
            }
        }

        public void Compile()
        {
            IsCompiled = true;
        }

        public void Render(bool showProgress)
        {
            IsRendered = true;
        }

        public void RegData(object data)
        {
            Data.Add(data);
        }

        public void RegBusinessObject(string name, object value)
        {
            BusinessObjects[name] = value;
        }

        /// <summary>Writes the report's variables, one "name=value" line each.</summary>
        public void SaveDocument(Stream stream)
        {
            var writer = new StreamWriter(stream);
            foreach (var variable in Dictionary.Variables)
                writer.WriteLine(variable.Name + "=" + (variable.ValueObject ?? variable.Value));
            writer.Flush();
        }
    }
}

namespace Stimulsoft.Report.Dictionary
{
    public class StiDictionary
    {
        public StiVariablesCollection Variables { get; } = new StiVariablesCollection();
        public List<StiDataSource> DataSources { get; } = new List<StiDataSource>();
    }

    public class StiVariable
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public object ValueObject { get; set; }
    }

    /// <summary>The report's variables by name; a name not seen yet is added.</summary>
    public class StiVariablesCollection : List<StiVariable>
    {
        public StiVariable this[string name]
        {
            get
            {
                var variable = this.FirstOrDefault(n => n.Name == name);
                if (variable == null)
                    Add(variable = new StiVariable { Name = name });
                return variable;
            }
        }
    }

    public class StiDataSource
    {
        public string Name { get; set; }
        public StiDataColumnsCollection Columns { get; } = new StiDataColumnsCollection();
    }

    public class StiDataColumn
    {
        public string Name { get; set; }
        public System.Type Type { get; set; }
    }

    public class StiDataColumnsCollection : List<StiDataColumn>
    {
        public void Add(string name, System.Type type)
        {
            Add(new StiDataColumn { Name = name, Type = type });
        }
    }
}

namespace Stimulsoft.Report.Export
{
    public class StiHtmlExportSettings
    {
        public bool AddPageBreaks { get; set; }
    }

    /// <summary>Writes the report as an HTML page listing its variables.</summary>
    public class StiHtmlExportService
    {
        public void ExportHtml(StiReport report, Stream stream, StiHtmlExportSettings settings)
        {
            var writer = new StreamWriter(stream);
            writer.Write("<html><body><table>");
            foreach (var variable in report.Dictionary.Variables)
                writer.Write("<tr><td>" + System.Net.WebUtility.HtmlEncode(variable.Name) + "</td><td>" + System.Net.WebUtility.HtmlEncode(System.Convert.ToString(variable.ValueObject ?? variable.Value)) + "</td></tr>");
            writer.Write("</table></body></html>");
            writer.Flush();
        }
    }
}

namespace Stimulsoft.Report.Web
{
    /// <summary>The web viewer control: holds the report it is given.</summary>
    public class StiWebViewer : System.Web.UI.Control
    {
        public StiReport Report { get; set; }
    }
}
