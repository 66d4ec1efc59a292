// Stand-in for Stimulsoft Reports.Web (Stimulsoft.Report.dll, commercial, not served): a report
// builds its data source, variables and pages from a template in the stand-in's own plain form
// (not Stimulsoft's file format), keeps its data and business objects and renders its pages as
// lines of text; it compiles no scripts.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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

        /// <summary>The rendered pages, one line each.</summary>
        internal List<string> Document { get; } = new List<string>();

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
        /// Panel or Text, the parent a page or a band or panel named above it; a data band's text
        /// is the data source or business object it lists.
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
                        if (component is StiDataBand)
                            ((StiDataBand)component).DataSourceName = parts.Length > 4 ? parts[4] : null;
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

        /// <summary>
        /// Renders the pages: a text on a page or band is a line, a panel one line of its texts
        /// (a tab between them). A group header, with the first data band and group footer after
        /// it, is written for each value of its condition (all rows are one group without one);
        /// the data band writes a line a row of its data source, sorted by the group value and the
        /// band's Sort. In "{...}" a variable, "Source.Column" of the row, Line (the row's number
        /// in its group) and Sum(Source.Column) over the group take their values; the report
        /// script's functions are not compiled and stay as written around those values.
        /// </summary>
        public void Render(bool showProgress)
        {
            Document.Clear();
            foreach (var page in Pages)
            {
                var components = page.Components;
                var done = new HashSet<StiComponent>();
                for (int i = 0; i < components.Count; i++)
                {
                    if (done.Contains(components[i]))
                        continue;
                    var header = components[i] as StiGroupHeaderBand;
                    var band = components.Skip(i).OfType<StiDataBand>().FirstOrDefault();
                    if (header == null && !(components[i] is StiDataBand) || band == null)
                    {
                        Write(components[i], null, null, 0);
                        continue;
                    }
                    var footer = header == null ? null : components.Skip(components.IndexOf(band)).OfType<StiGroupFooterBand>().FirstOrDefault();
                    done.Add(band);
                    done.Add(footer);
                    var condition = header == null ? null : header.Condition.Value;
                    var comparer = Comparer<object>.Create(Compare);
                    var rows = Rows(band.DataSourceName).OrderBy(n => 0);
                    if (condition != null && header.SortDirection != StiGroupSortDirection.None)
                        rows = header.SortDirection == StiGroupSortDirection.Ascending ? rows.ThenBy(n => Fill(condition, n, null, 0), comparer) : rows.ThenByDescending(n => Fill(condition, n, null, 0), comparer);
                    for (int k = 0; band.Sort != null && k + 1 < band.Sort.Length; k += 2)
                    {
                        var column = band.Sort[k + 1];
                        rows = band.Sort[k] == "DESC" ? rows.ThenByDescending(n => n(column), comparer) : rows.ThenBy(n => n(column), comparer);
                    }
                    var groups = new List<List<Func<string, object>>>();
                    string last = null;
                    foreach (var row in rows)
                    {
                        var value = condition == null ? null : Fill(condition, row, null, 0);
                        if (groups.Count == 0 || value != last)
                            groups.Add(new List<Func<string, object>>());
                        groups[groups.Count - 1].Add(row);
                        last = value;
                    }
                    foreach (var group in groups)
                    {
                        if (header != null)
                            Write(header, group[0], group, 0);
                        for (int line = 0; line < group.Count; line++)
                            Write(band, group[line], group, line + 1);
                        if (footer != null)
                            Write(footer, group[group.Count - 1], group, group.Count);
                    }
                }
            }
            IsRendered = true;
        }

        private static readonly Regex Expression = new Regex(@"\{([^{}]*)\}");
        private static readonly Regex Reference = new Regex(@"""[^""]*""|Sum\((\w+)\.(\w+)\)|(\w+)\.(\w+)|\w+");

        private void Write(StiComponent component, Func<string, object> row, List<Func<string, object>> group, int line)
        {
            if (component is StiPanel)
                Document.Add(string.Join("\t", Texts((StiContainer)component).Select(n => Fill(n.Text, row, group, line))));
            else if (component is StiSimpleText)
                Document.Add(Fill(((StiSimpleText)component).Text, row, group, line));
            else if (component is StiContainer)
                foreach (var child in ((StiContainer)component).Components)
                    Write(child, row, group, line);
        }

        private static IEnumerable<StiSimpleText> Texts(StiContainer container)
        {
            return container.Components.SelectMany(n => n is StiContainer ? Texts((StiContainer)n) : n is StiSimpleText ? new[] { (StiSimpleText)n } : new StiSimpleText[0]);
        }

        /// <summary>The rows of a business object, or of the data registered under the name (else the first registered).</summary>
        private IEnumerable<Func<string, object>> Rows(string source)
        {
            object value;
            if (source != null && BusinessObjects.TryGetValue(source, out value))
                return ((System.Collections.IEnumerable)value ?? new object[0]).Cast<object>()
                    .Select(item => (Func<string, object>)(column => item.GetType().GetProperty(column)?.GetValue(item)));
            var table = Data.OfType<DataTable>().FirstOrDefault(n => n.TableName == source) ?? Data.OfType<DataTable>().FirstOrDefault();
            return table == null ? new Func<string, object>[0] : table.Rows.Cast<DataRow>()
                .Select(row => (Func<string, object>)(column => row.Table.Columns.Contains(column) ? row[column] : null));
        }

        private string Fill(string text, Func<string, object> row, List<Func<string, object>> group, int line)
        {
            return text == null ? null : Expression.Replace(text, e => Reference.Replace(e.Groups[1].Value.Trim(), m =>
            {
                if (m.Groups[1].Success)
                    return group == null ? m.Value : group.Sum(n => { decimal d; decimal.TryParse(Convert.ToString(n(m.Groups[2].Value), CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out d); return d; }).ToString(CultureInfo.InvariantCulture);
                if (m.Groups[3].Success)
                    return row != null && (BusinessObjects.ContainsKey(m.Groups[3].Value) || Dictionary.DataSources.Any(n => n.Name == m.Groups[3].Value)) ? Convert.ToString(row(m.Groups[4].Value)) : m.Value;
                var variable = Dictionary.Variables.FirstOrDefault(n => n.Name == m.Value);
                return m.Value == "Line" && row != null ? line.ToString() : variable != null ? Convert.ToString(variable.ValueObject ?? variable.Value) : m.Value;
            }));
        }

        private static int Compare(object x, object y)
        {
            decimal a, b;
            if (decimal.TryParse(Convert.ToString(x, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out a) && decimal.TryParse(Convert.ToString(y, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out b))
                return a.CompareTo(b);
            return string.CompareOrdinal(Convert.ToString(x), Convert.ToString(y));
        }

        public void RegData(object data)
        {
            Data.Add(data);
        }

        public void RegBusinessObject(string name, object value)
        {
            BusinessObjects[name] = value;
        }

        /// <summary>Writes the rendered pages (rendering them first if need be), a line each.</summary>
        public void SaveDocument(Stream stream)
        {
            if (!IsRendered)
                Render(false);
            var writer = new StreamWriter(stream);
            foreach (var line in Document)
                writer.WriteLine(line);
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

    /// <summary>Writes the rendered report as an HTML page: a table row a line, a cell a text.</summary>
    public class StiHtmlExportService
    {
        public void ExportHtml(StiReport report, Stream stream, StiHtmlExportSettings settings)
        {
            var writer = new StreamWriter(stream);
            writer.Write("<html><body>");
            WriteTable(report, writer);
            writer.Write("</body></html>");
            writer.Flush();
        }

        internal static void WriteTable(StiReport report, TextWriter writer)
        {
            if (!report.IsRendered)
                report.Render(false);
            writer.Write("<table>");
            foreach (var line in report.Document)
                writer.Write("<tr><td>" + string.Join("</td><td>", line.Split('\t').Select(System.Net.WebUtility.HtmlEncode)) + "</td></tr>");
            writer.Write("</table>");
        }
    }
}

namespace Stimulsoft.Report.Web
{
    /// <summary>The web viewer control: shows the report it is given as the HTML export's table.</summary>
    public class StiWebViewer : System.Web.UI.Control
    {
        public StiReport Report { get; set; }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (Report != null)
                Stimulsoft.Report.Export.StiHtmlExportService.WriteTable(Report, writer);
        }
    }
}
