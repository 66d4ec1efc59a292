/*
 * Defines a report body model and maps it to XML through serialization attributes. It has an
 * abstract body element with two variants: a simple one carrying row styles, and a complex one
 * nesting a header, footer, inner body and two side panels. Every constructor passes the owning
 * report and parent section to its base, tying each node into one tree.
 */
using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
    /// <summary>
    /// Each registration pairs a concrete body class with a type name, since the abstract base
    /// cannot itself be created.
    /// </summary>
    [XmlSerializable(Name = "body")]
    [XmlDerivedType(typeof(ReportSimpleBody), "SimpleBodyType")]
    [XmlDerivedType(typeof(ReportComplexBody), "ComplexBodyType")]
    public abstract class ReportBodyBase : ReportSection
    {
        public ReportBodyBase(Report root, ReportSectionBase parent) : base(root, parent) { }
    }

    public class ReportSimpleBody : ReportBodyBase
    {
        public ReportSimpleBody(Report root, ReportSectionBase parent) : base(root, parent) { }

        [XmlElement(Name = "rowstyles")]
        public ReportRowStyleCollection RowStyles { get; set; }
    }

    public class ReportComplexBody : ReportBodyBase
    {
        public ReportComplexBody(Report root, ReportSectionBase parent) : base(root, parent) { }

        /// <summary>
        /// Stored as a byte, so the key field identifier can only range from 0 to 255.
        /// </summary>
        [XmlAttribute(Name = "keyfieldid")]
        public byte KeyFieldID { get; set; }

        [XmlElement(Name = "header")]
        public ReportSection Header { get; set; }

        [XmlElement(Name = "footer")]
        public ReportSection Footer { get; set; }

        /// <summary>
        /// Typed as the abstract base, so a complex body may hold either variant, including another
        /// complex body.
        /// </summary>
        [XmlElement(Name = "body")]
        public ReportBodyBase Body { get; set; }

        [XmlElement(Name = "leftside")]
        public ReportBodySide LeftSide { get; set; }

        [XmlElement(Name = "rightside")]
        public ReportBodySide RightSide { get; set; }
        
    }

    /// <summary>
    /// Side panels derive from ReportSectionBase, not ReportSection, and add their own width,
    /// content and background image.
    /// </summary>
    [XmlSerializable(Name = "bodyside")]
    public class ReportBodySide : ReportSectionBase
    {
        public ReportBodySide(Report root, ReportSectionBase parent) : base(root, parent) { }

        [XmlAttribute(Name = "width")]
        public float Width { get; set; }

        [XmlElement(Name = "content")]
        public ReportBlockContent Content { get; set; }

        [XmlElement(Name = "backgroundimage")]
        public ReportImage BackgroundImage { get; set; }
    }
}
