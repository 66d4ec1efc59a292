using System;

using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM {
    /// <summary>
    /// ReportSection is a section of a report, such as header, summary, contents, grand totals.
    /// Each ReportSection contains several ReportBlocks, which are section constituents,
    /// positioned accross the whole section width.
    /// </summary>
    [XmlSerializable(Name = "reportsection")]
    public class ReportSection : ReportSectionBase {
        /// <summary>
        /// Root is held by the base and is read again by CreateInstance.
        /// </summary>
        public ReportSection(Report root, ReportSectionBase parent) : base(root, parent) { }

        /// <summary>
        /// A numeric value indicating the required height of the section in Twips unit.
        /// </summary>
        [XmlAttribute(Name = "height")]
        public float Height { get; set; }

        /// <summary>
        /// Collection of report constituent blocks.
        /// </summary>
        [XmlElement(Name = "blocks", ItemElementName = "block")]
        public ReportBlockCollection Blocks { get; set; }

        /// <summary>
        /// Overriden to create the required object.
        /// </summary>
        public override object CreateInstance(Type type) {
            // Block lists get the report root and this section as their owner, so each list loaded
            // here knows where it belongs. Every other type falls back to the base factory.
            if (type == typeof(ReportBlockCollection))
                return new ReportBlockCollection(Root, this);
            else
                return base.CreateInstance(type);
        }
    }
}
