using Solmevel.Silverlight.Serialization;


namespace Solmevel.Silverlight.ReportGenerator.DOM
{
    /// <summary>
    /// A class for specific font information.
    /// </summary>
    [XmlSerializable(Name = "font")]
    public class ReportFont : ReportEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFont"/> class.
        /// </summary>
        /// <param name="root">The report root.</param>
        public ReportFont(Report root)
            : base(root)
        {
        }

        /// <summary>
        /// Gets or sets font's name.
        /// </summary>
        [XmlAttribute(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the size of the font in points.
        /// </summary>
        [XmlAttribute(Name = "size")]
        public float? Size { get; set; }

        /// <summary>
        /// Gets or sets the font's source type.
        /// </summary>
        [XmlAttribute(Name = "sourcetype")]
        public SourceType SourceType { get; set; }

        /// <summary>
        /// Gets or sets if the text of the child objects will be Bold.
        /// </summary>
        [XmlAttribute(Name = "bold")]
        public bool? Bold { get; set; }

        /// <summary>
        /// Gets or sets if the text of the child objects will be Underlined.
        /// </summary>
        [XmlAttribute(Name = "underline")]
        public bool? Underline { get; set; }

        /// <summary>
        /// Gets or sets if the text of the child object will be Italic.
        /// </summary>
        [XmlAttribute(Name = "italic")]
        public bool? Italic { get; set; }

        /// <summary>
        /// Gets or sets the source id of the font in "EmbededFonts" container. (Only for EmbededFonts type).
        /// </summary>
        [XmlAttribute(Name = "sourceid")]
        public byte? SourceID { get; set; }

        /// <summary>
        /// Gets or sets the source url of the font. (Only for Remote type)
        /// </summary>
        [XmlAttribute(Name = "sourceurl")]
        public string SourceUrl { get; set; }
    }
}
