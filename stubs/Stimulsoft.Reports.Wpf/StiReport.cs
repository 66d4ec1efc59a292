// Stand-in for Stimulsoft Reports (package Stimulsoft.Reports.Wpf, commercial, not served):
// StiReport keeps the template, business objects and variables the caller gives it; it renders
// and shows nothing.
using System.Collections.Generic;
using System.IO;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        private readonly Dictionary<string, object> prvVariables = new Dictionary<string, object>();

        public Dictionary<string, object> BusinessObjects { get; } = new Dictionary<string, object>();
        public string Template { get; private set; }
        public bool IsCompiled { get; private set; }

        public object this[string name]
        {
            get => prvVariables.TryGetValue(name, out var value) ? value : null;
            set => prvVariables[name] = value;
        }

        public void RegBusinessObject(string name, object value) => BusinessObjects[name] = value;

        public void Load(string path) => Template = File.ReadAllText(path.Replace('\\', Path.DirectorySeparatorChar));

        public void Compile() => IsCompiled = true;

        public void Show()
        {
        }
    }
}
