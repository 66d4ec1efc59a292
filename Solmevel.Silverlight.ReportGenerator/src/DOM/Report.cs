using Solmevel.Silverlight.Serialization;


namespace Solmevel.Silverlight.ReportGenerator.DOM
{
    /// <summary>
    /// A class representing the root of the report DOM tree.
    /// </summary>
    [XmlSerializable(Name = "reportdata")]
    [XmlSchemaInstanceNamespace()]
    [XmlNamespace("http://www.reportschema.example/XmlSchema/Definitions", "common")]
    [XmlNamespace("http://www.reportschema.example/XmlSchema/ReportTemplate")]
    public class Report : ReportSectionBase
    {
        /// <summary>
        /// Initializes a new instance of the "Report" class.
        /// </summary>
        public Report() : base(null, null)
        {
        }

        /// <summary>
        /// Gets or sets the report's name.
        /// </summary>
        [XmlAttribute(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the width of the report in CM unit.
        /// </summary>
        [XmlAttribute(Name = "width")]
        public float Width { get; set; }

        /// <summary>
        /// Gets or sets the height of the report in CM unit.
        /// </summary>
        [XmlAttribute(Name = "height")]
        public float Height { get; set; }

        #region Report's structure sections

        /// <summary>
        /// Gets or sets report's header.
        /// </summary>
        [XmlElement(Name = "header")]
        public ReportSection Header { get; set; }

        /// <summary>
        /// Gets or sets report's footer.
        /// </summary>
        [XmlElement(Name = "footer")]
        public ReportSection Footer { get; set; }

        /// <summary>
        /// Gets or sets report's body.
        /// </summary>
        [XmlElement(Name = "body")]
        public ReportBodyBase Body { get; set; }
        #endregion

        #region Containers

        /// <summary>
        /// Gets or sets formatter's container.
        /// </summary>
        [XmlElement(Name = "formatters", ItemElementName = "formatter")]
        public ReportEntityCollection<ReportFormatter> Formatters { get; set; }

        /// <summary>
        /// Gets or sets custom functions container.
        /// </summary>
        [XmlElement(Name = "customfunctions", ItemElementName = "customfunction")]
        public ReportEntityCollection<ReportCustomFunction> CustomFunctions { get; set; }

        /// <summary>
        /// Gets or sets fields container.
        /// </summary>
        [XmlElement(Name = "fields", ItemElementName = "field")]
        public ReportEntityCollection<ReportField> Fields { get; set; }

        /// <summary>
        /// Gets or sets parameters container.
        /// </summary>
        [XmlElement(Name = "parameters", ItemElementName = "parameter")]
        public ReportEntityCollection<ReportParameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets embedded font resources container.
        /// </summary>
        [XmlElement(Name = "embededfonts", ItemElementName = "embededfont")]
        public ReportEntityCollection<ReportEmbededFont> EmbededFonts { get; set; }
        #endregion
    }
}
