/*
 * Loads a report template and XML data, divides the data rows into pages, and enumerates those
 * pages as rendered output of type T. LoadRenderingInformation must run before LoadData, because
 * LoadData divides the row count by the page size that the template's heights produce. The class
 * acts as its own enumerator: MoveNext advances CurrentPageIndex, and Current calls Transform,
 * which passes the first row of the page to the subclass's TransformProtected. While rendering,
 * subclasses resolve block contents through GetFunctionValue. It can draw on the current row
 * through CurrentRowIndex, on set parameters, on built-in values, on aggregates over all rows, or
 * on template-declared methods that the nested CustomFunction calls through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Collections;
using Solmevel.Silverlight.Serialization;
using Solmevel.Silverlight.ReportGenerator.DOM;

namespace Solmevel.Silverlight.ReportGenerator
{
    using D = DOM.Report;
    public abstract class Renderer<T> : IEnumerable<T>, IEnumerator<T>
    {
        #region Private Members
        private XmlSerializer prvSerializer;
        private D prvDOM;
        private List<object> prvData;
        private SchemaManager prvSchema;

        /// <summary>
        /// Keyed by the function ID from the template, and replaced as a whole each time a template
        /// is loaded.
        /// </summary>
        private Dictionary<byte, CustomFunction> prvCustomFunctions;
        #endregion

        #region Constructor

        public Renderer()
        {
            prvCustomFunctions = new Dictionary<byte, CustomFunction>();

            prvSerializer = new XmlSerializer();
            Parameters = new Dictionary<byte, object>();
        }

        #endregion
     
        #region Loading Rendering Informations

        /// <summary>
        /// The optional creators let the caller supply formatter and function objects for each
        /// type. When a creator is null or returns null, the template's own formatter factory or
        /// the type's parameterless constructor is used instead. Loading also clears parameters and
        /// unselects the page.
        /// </summary>
        public virtual void LoadRenderingInformation(string xmlTemplate, Func<Type, ICustomFormatter> formatterInstanceCreator = null, Func<Type, object> functionInstanceCreator = null)
        {
            using (StringReader reader = new StringReader(xmlTemplate))
            {
                prvDOM = prvSerializer.Deserialize<DOM.Report>(reader);
            }
            TemplateName = prvDOM.Name == null ? "" : prvDOM.Name;

            this.CurrentPageIndex = -1;
            Parameters.Clear();
            // ToDictionary throws ArgumentException if the template declares the same field,
            // formatter or function ID twice.
            Fields = prvDOM.Fields.ToDictionary(n => n.ID, n => n.Name);
            Formatters = prvDOM.Formatters.ToDictionary(n => n.ID, n =>
                {
                    ICustomFormatter toRet = null;
                    if (formatterInstanceCreator != null)
                        toRet = formatterInstanceCreator(n.Type);
                    if (toRet == null)
                        toRet = n.CreateFormatterInstance();
                    return toRet;
                });
            // A single instance table is shared by every custom function from this load, so
            // functions declared on the same type all run against one object.
            Dictionary<Type, object> instances = new Dictionary<Type, object>();
            prvCustomFunctions = prvDOM.CustomFunctions.ToDictionary(n => n.ID, m => new CustomFunction(this, instances, m, functionInstanceCreator));
            
            // Rows per page is the height left after the header and footer, divided by the body
            // row height and truncated. For example, a page of 1000 with a header of 100, a footer
            // of 50 and a body row of 40 leaves 850, and 850 / 40 = 21.25, which gives 21. A body
            // taller than the remaining space gives 0, and LoadData's integer division then throws
            // DivideByZeroException.
            float height = prvDOM.Height - (prvDOM.Header == null ? 0 : prvDOM.Header.Height) - (prvDOM.Footer == null ? 0 : prvDOM.Footer.Height);
            this.RowsPerPage =(int)(height / prvDOM.Body.Height);
        }

        public virtual void LoadData(string xmlRawData)
        {
            DataFormatter.Deserialize(xmlRawData, true, out prvData, out prvSchema);
            this.TotalRows = prvData.Count;
            // TotalPages is the row count divided by the page size, rounded up: 47 rows at 20 per
            // page gives 2 full pages plus 1 for the remainder, so 3. With no rows there are no
            // pages, and Transform rejects every index.
            this.TotalPages = prvData.Count / RowsPerPage;
            if (prvData.Count % RowsPerPage != 0)
                this.TotalPages++;
            this.CurrentPageIndex = -1;
        }
        #endregion

        #region Rendering Properties

        /// <summary>
        /// Gets Rendering Template name
        /// </summary>
        public string TemplateName { get; private set; }

        /// <summary>
        /// Get or Update current page index
        /// </summary>
        public int CurrentPageIndex { get; set; }

        /// <summary>
        /// Gets total pages for current report
        /// </summary>
        public int TotalPages { get; private set; }

        /// <summary>
        /// Gets total rows for current report
        /// </summary>
        public int TotalRows { get; private set; }

        /// <summary>
        /// Gets rows per page for current report template
        /// </summary>
        public int RowsPerPage { get; private set; }
        #endregion

        #region Helpers methods

        /// <summary>
        /// Sets parameter value
        /// </summary>
        /// <param name="name">Paramater name</param>
        /// <param name="value">Value</param>
        public void SetParameter(string name, object value)
        {
            DOM.ReportParameter prm = prvDOM.Parameters.FirstOrDefault(n => n.Name == name);
            if (prm == null)
                throw new InvalidOperationException("Parameter '" + name + "' not is not exists.");

            if ((value == null && !prm.Type.IsValueType) || (value != null && prm.Type.IsAssignableFrom(value.GetType())))
            {
                // The value must be null for a reference-type parameter, or an instance assignable
                // to the declared type. Dictionary.Add throws if the same parameter is set twice
                // before the template is reloaded, since only loading clears Parameters.
                Parameters.Add(prm.ID, value);
            }
            else
                throw new InvalidOperationException("The specified value is not assignable to type: '" + prm.Type.AssemblyQualifiedName + "'");

        }


        #endregion

        #region Execution Protected Methods

        protected abstract T TransformProtected(int startIndex, DOM.Report reportDOM);

        protected abstract int CurrentRowIndex { get; }
        protected readonly Dictionary<byte, object> Parameters;
        protected Dictionary<byte, ICustomFormatter> Formatters;
        protected Dictionary<byte, string> Fields;

        #endregion

        #region Fields

        protected object GetRowFieldValue(byte id)
        {
            // The field ID is mapped to a field name, and the schema indexer reads that field from
            // the current row. An ID that is not in Fields throws KeyNotFoundException.
            var fldExp = prvSchema[prvData[CurrentRowIndex], Fields[id]];
            return fldExp;
        }

        protected IEnumerable GetRowColumn(byte id)
        {
            // Same field lookup, but applied to the whole data list instead of one row. It gives
            // the column across every loaded row and feeds aggregate arguments of custom
            // functions.
            var fldExp = prvSchema[prvData, Fields[id]];
            return fldExp;
        }

        #endregion

        #region Transform Method
        public T Transform()
        {
            // Valid pages run from 0 to TotalPages - 1; the value -1, set by loads and by Reset,
            // means no page is selected. Page 2 at 20 rows per page starts at row 40.
            if (CurrentPageIndex < 0 || CurrentPageIndex >= this.TotalPages)
                throw new IndexOutOfRangeException("Invalid Page Number.");
            int startIndex = CurrentPageIndex * RowsPerPage;
            return TransformProtected(startIndex, prvDOM);
        }
        #endregion

        #region IEnumerable&IEnumerator

        /// <summary>
        /// The enumerator is this same object after a reset, so two enumerations running at once
        /// share and move one page cursor.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            CurrentPageIndex = -1;
            return this;
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            CurrentPageIndex = -1;
            return this;
        }
        /// <summary>
        /// Each read of Current renders the page again; nothing is cached between reads.
        /// </summary>
        T IEnumerator<T>.Current
        {
            get { return Transform(); }
        }
        void IDisposable.Dispose()
        {
        }
        object IEnumerator.Current
        {
            get { return ((IEnumerator<T>)this).Current; }
        }
        bool IEnumerator.MoveNext()
        {
            // From -1, the first call selects page 0. After the last page the index keeps growing,
            // so Current then throws from Transform.
            CurrentPageIndex++;
            if (CurrentPageIndex < this.TotalPages)
                return true;
            return false;
        }
        void IEnumerator.Reset()
        {
            CurrentPageIndex = -1;
        }

        #endregion

        #region Dynamic Functions

        /// <summary>
        /// An ID that the template did not declare throws KeyNotFoundException from the lookup.
        /// </summary>
        protected object ExecuteFunction(byte id, bool isAggregate)
        {
            var cFunc = prvCustomFunctions[id];
            return cFunc.Invoke(isAggregate);
        }

        /// <summary>
        /// Binds one template function declaration to a method through reflection at load time, and
        /// builds that method's argument list on every call.
        /// </summary>
        class CustomFunction
        {
            private readonly Dictionary<Type, object> prvInstances;
            private MethodInfo prvMethodInfo;
            private string[] prvParameterInfoes;
            private List<ReportFunctionParameter> prvNeededParameters;
            private Dictionary<string, object> prvEmbededParameters;
            private readonly Renderer<T> prvRenderer;
            private Type prvType;

            /// <summary>
            /// Only primitive types and string are converted from the template's text; any other
            /// type yields null.
            /// </summary>
            private static object GetValue(Type type, string value)
            {
                object toRet = null;
                if (type.IsPrimitive)
                    toRet = Convert.ChangeType(value, type, null);
                else if (type == typeof(string))
                    toRet = value;
                return toRet;
            }
            public CustomFunction(Renderer<T> renderer, Dictionary<Type, object> instances, ReportCustomFunction cf, Func<Type, object> instanceCreator)
            {
                this.prvType = cf.Type;
                prvRenderer = renderer;
                prvInstances = instances;
                // The instance is created only the first time a type appears in the shared table;
                // later declarations on that type reuse it.
                if (!prvInstances.ContainsKey(prvType))
                {
                    object instance = null;
                    if (instanceCreator != null)
                        instance = instanceCreator(prvType);
                    if(instance ==null)
                    {
                        ConstructorInfo ci = prvType.GetConstructor(Type.EmptyTypes);
                        if (ci == null)
                            throw new InvalidOperationException("Type '" + prvType.AssemblyQualifiedName + "' must have default constructor.");
                        instance = ci.Invoke(null);
                    }
                    prvInstances.Add(prvType, instance);
                }

                // The declaration enumerates its parameters, and their types, in order, select
                // which overload of the method is bound.
                Type[] parTypes = cf.Select(n => n.Type).ToArray();

                prvMethodInfo = prvType.GetMethod(cf.MethodName, parTypes);
                if (prvMethodInfo == null)
                    throw new InvalidOperationException("Method '" + cf.MethodName + "' not found in type '" + prvType.Assembly + "'.");

                // Embedded values are converted once, here, and keyed by name. Invoke matches
                // these names against the method's own parameter names, so template names must
                // equal the C# parameter names.
                prvEmbededParameters = cf.Where(n => n.ContentType == Solmevel.Silverlight.ReportGenerator.DOM.ContentType.Embeded).ToDictionary(n => n.Name, m => GetValue(m.Type, m.Content));
                prvParameterInfoes = prvMethodInfo.GetParameters().Select(n => n.Name).ToArray();
                prvNeededParameters = cf.Where(n => n.ContentType != Solmevel.Silverlight.ReportGenerator.DOM.ContentType.Embeded).ToList();
            }

            public object Invoke(bool isAggregate)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                object[] parameterValues;

                // Each non-embedded parameter is filled according to its kind: data-bound reads
                // the current row, aggregate reads the whole column, and anything else reads a
                // value set through SetParameter.
                foreach (DOM.ReportFunctionParameter p in prvNeededParameters)
                {
                    if (p.ContentType == ContentType.DataBound)
                    {
                        try
                        {
                            values.Add(p.Name, prvRenderer.GetRowFieldValue(p.TargetID));
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidOperationException("Can not retrieve the field value.", ex);
                        }
                    }
                    else if (p.ContentType == ContentType.Aggregate)
                    {
                        try
                        {
                            values.Add(p.Name, prvRenderer.GetRowColumn(p.TargetID));
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidOperationException("Can not retrieve the field value.", ex);
                        }
                    }
                    else
                    {
                        try
                        {
                            // A parameter that was never set makes the dictionary throw, and that
                            // error is wrapped in InvalidOperationException.
                            values.Add(p.Name, prvRenderer.Parameters[p.TargetID]);
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidOperationException("Field ID '" + p.TargetID + "' not found.", ex);
                        }
                    }
                }

                // Arguments follow the method's declared parameter order. An embedded value is
                // used ahead of a collected value with the same name, and a parameter that has
                // neither throws.
                parameterValues = new object[prvParameterInfoes.Length];
                for (int i = 0; i < prvParameterInfoes.Length; i++)
                {
                    if (prvEmbededParameters.ContainsKey(prvParameterInfoes[i]))
                    {
                        parameterValues[i] = prvEmbededParameters[prvParameterInfoes[i]];
                    }
                    else
                    {
                        try
                        {
                            parameterValues[i] = values[prvParameterInfoes[i]];
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidOperationException("Paramater '" + prvParameterInfoes[i] + "' value must be set.", ex);
                        }
                    }
                }
                // The method runs on the instance shared by its type, so state kept in that object
                // carries over between calls and between functions on that type.
                return prvMethodInfo.Invoke(prvInstances[prvType], parameterValues);

            }
        
        }


        /// <summary>
        /// Turns a block's content into a value according to its content kind; unhandled kinds and
        /// function types return null. For kinds that use TargetID or Function, an empty nullable
        /// throws InvalidOperationException when Value is read.
        /// </summary>
        protected object GetFunctionValue(DOM.ReportBlock block)
        {
            object toRet = null;
            switch (block.Content.ContentType)
            {
                case DOM.ContentType.Embeded:
                    toRet = block.Content.Content;
                    break;
                case DOM.ContentType.DataBound:
                    toRet = GetRowFieldValue(block.Content.TargetID.Value);
                    break;
                case ContentType.Function:
                    switch (block.Content.Function.Value)
                    {
                        case DOM.FunctionType.Custom:
                            toRet = ExecuteFunction(block.Content.TargetID.Value, false);
                            break;
                        case DOM.FunctionType.Date:
                            // Date yields today's date at midnight, while Time and DateTime both
                            // yield the current local date and time.
                            toRet = DateTime.Today;
                            break;
                        case DOM.FunctionType.Time:
                            toRet = DateTime.Now;
                            break;
                        case DOM.FunctionType.DateTime:
                            toRet = DateTime.Now;
                            break;
                        case DOM.FunctionType.RowCount:
                            // RowCount is the 1-based absolute row number, and PageCount is the
                            // 1-based number of the current page, not the total number of pages.
                            toRet = this.CurrentRowIndex + 1;
                            break;
                        case DOM.FunctionType.PageCount:
                            toRet = CurrentPageIndex + 1;
                            break;
                        case DOM.FunctionType.TotalRows:
                            toRet = this.TotalRows;
                            break;
                        case DOM.FunctionType.TotalPages:
                            toRet = this.TotalPages;
                            break;
                        case DOM.FunctionType.UserName:
                            // UserName and the machine, OS, user agent and version functions below
                            // all throw NotSupportedException.
                            throw new NotSupportedException();
                    	case DOM.FunctionType.MachinName:
                    	case DOM.FunctionType.MachinIPv4:
                    	case DOM.FunctionType.MachinIPv6:
                    	case DOM.FunctionType.OsName:
                    	case DOM.FunctionType.OsVertion:
                    	case DOM.FunctionType.UserAgent:
                    	case DOM.FunctionType.RgVertion:
                    		throw new NotSupportedException();
                        default:
                            break;
                    }
                    break;
                case DOM.ContentType.Parameter:
                    // Reading a parameter that was never set throws KeyNotFoundException.
                    toRet = Parameters[block.Content.TargetID.Value];
                    break;
                case DOM.ContentType.Aggregate:
                    switch (block.Content.Function.Value)
                    {
                        case DOM.FunctionType.Custom:
                            toRet = ExecuteFunction(block.Content.TargetID.Value, true);
                            break;
                        case DOM.FunctionType.Sum:
                            // Aggregates run over every loaded row, not just the current page.
                            // Count returns the total row count and ignores the target field.
                            toRet = prvSchema.Sum(prvData, Fields[block.Content.TargetID.Value]);
                            break;
                        case DOM.FunctionType.Average:
                            toRet = prvSchema.Average(prvData, Fields[block.Content.TargetID.Value]);
                            break;
                        case DOM.FunctionType.Count:
                            toRet = prvData.Count;
                            break;
                        case DOM.FunctionType.Min:
                            toRet = prvSchema.Min(prvData, Fields[block.Content.TargetID.Value]);
                            break;
                        case DOM.FunctionType.Max:
                            toRet = prvSchema.Max(prvData, Fields[block.Content.TargetID.Value]);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return toRet;
        }

        #endregion
    }
}
