/*
 * Maps one block of a report section to an XML "block" element, with four float attributes for its
 * position and size and child elements for its content and background image.
 */
using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM {
    [XmlSerializable(Name = "block")]
    public class ReportBlock : ReportSectionBase {
        /// <summary>
        /// Root and parent pass straight to the base class; a block keeps no other state.
        /// </summary>
        public ReportBlock(Report root, ReportSectionBase parent) : base(root, parent) { }

        [XmlAttribute(Name = "top")]
        public float Top { get; set; }

        [XmlAttribute(Name = "left")]
        public float Left { get; set; }

        [XmlAttribute(Name = "width")]
        public float Width { get; set; }

        [XmlAttribute(Name = "height")]
        public float Height { get; set; }

        [XmlElement(Name = "content")]
        public ReportBlockContent Content { get; set; }

        [XmlElement(Name = "backgroundimage")]
        public ReportImage BackgroundImage { get; set; }
    }
}
