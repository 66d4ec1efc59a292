using System.Linq;
using Solmevel.Silverlight.Serialization;


namespace Solmevel.Silverlight.ReportGenerator.DOM
{
    /// <summary>
    /// A base class for all elements that can host a background, border, and font.
    /// </summary>
    public abstract class ReportSectionBase : ReportEntity
    {
        protected readonly ReportSectionBase Parent;

        public ReportSectionBase(Report root, ReportSectionBase parent)
            : base(root)
        {
            Parent = parent;
        }

        /// <summary>
        /// Gets or sets the back color.
        /// </summary>
        /// <remarks>The back color can be in either color name or RGB numeric format as RRGGBB.</remarks>
        [XmlAttribute(Name = "background")]
        public string BackColor { get; set; }

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        /// <remarks>The foreground color can be in either color name or RGB numeric format as RRGGBB.</remarks>
        [XmlAttribute(Name = "foreground")]
        public string ForeColor { get; set; }

        /// <summary>
        /// Gets or sets the font name.
        /// </summary>
        [XmlElement(Name = "font")]
        public ReportFont Font { get; set; }

        /// <summary>
        /// Sets or returns hosting element's border information.
        /// </summary>
        [XmlElement(Name = "border")]
        public ReportBorder Border { get; set; }

        /// <summary>
        /// Returns the effective border, with the four sides resolved. Each side field that is
        /// still null after this layer's own values are applied is filled from the parent's
        /// resolved border, recursively up to the root. Returns null only when no layer in the
        /// chain defines a border.
        /// </summary>
        public ReportBorder GetBorder()
        {
            ReportBorder l_parent = null;

            // Find parent's border infomation.
            if (Parent != null)
            {
                l_parent = Parent.GetBorder();
            }

            // If no border in this layer then returns the parents.
            if (Border == null)
            {
                return l_parent;
            }

            // Get the effective border information for this layer.
            ReportBorder l_this = Border.Translate();

            // Fill the nulls from parent if any.
            if (l_parent != null)
            {
                // Top
                if (l_this.Top.Color == null)
                {
                    l_this.Top.Color = l_parent.Top.Color;
                }
                if (l_this.Top.Thickness == null)
                {
                    l_this.Top.Thickness = l_parent.Top.Thickness;
                }
                if (l_this.Top.Style == null)
                {
                    l_this.Top.Style = l_parent.Top.Style;
                }

                // Left
                if (l_this.Left.Color == null)
                {
                    l_this.Left.Color = l_parent.Left.Color;
                }
                if (l_this.Left.Thickness == null)
                {
                    l_this.Left.Thickness = l_parent.Left.Thickness;
                }
                if (l_this.Left.Style == null)
                {
                    l_this.Left.Style = l_parent.Left.Style;
                }

                // Right
                if (l_this.Right.Color == null)
                {
                    l_this.Right.Color = l_parent.Right.Color;
                }
                if (l_this.Right.Thickness == null)
                {
                    l_this.Right.Thickness = l_parent.Right.Thickness;
                }
                if (l_this.Right.Style == null)
                {
                    l_this.Right.Style = l_parent.Right.Style;
                }

                // Bottom
                if (l_this.Bottom.Color == null)
                {
                    l_this.Bottom.Color = l_parent.Bottom.Color;
                }
                if (l_this.Bottom.Thickness == null)
                {
                    l_this.Bottom.Thickness = l_parent.Bottom.Thickness;
                }
                if (l_this.Bottom.Style == null)
                {
                    l_this.Bottom.Style = l_parent.Bottom.Style;
                }
            }

            return l_this;
        }

        /// <summary>
        /// Returns a detached copy merged field by field with the parent's effective font. It
        /// returns null only when no layer in the chain defines a font.
        /// </summary>
        public ReportFont GetFont()
        {
            ReportFont l_parent = null;
            // Find parent's font infomation.
            if (Parent != null)
            {
                l_parent = Parent.GetFont();
            }

            // If no font in this layer then returns the parents.
            if (Font == null)
            {
                return l_parent;
            }

            // Get the effective font information for this layer.
            ReportFont l_this = new ReportFont(null);
            if (l_parent != null)
            {
                // Name and SourceID are inherited as a pair, so an embedded font ID is never
                // combined with a name from a different layer.
                if (Font.Name == null)
                {
                    l_this.Name = l_parent.Name;
                    l_this.SourceID = l_parent.SourceID;
                }
                else
                {
                    l_this.Name = Font.Name;
                    l_this.SourceID = Font.SourceID;
                }
                if (Font.Bold == null)
                {
                    l_this.Bold = l_parent.Bold;
                }
                else
                {
                    l_this.Bold = Font.Bold;
                }
                if (Font.Italic == null)
                {
                    l_this.Italic = l_parent.Italic;
                }
                else
                {
                    l_this.Italic = Font.Italic;
                }
                if (Font.Size == null)
                {
                    l_this.Size = l_parent.Size;
                }
                else
                {
                    l_this.Size = Font.Size;
                }
                if (Font.Underline == null)
                {
                    l_this.Underline = l_parent.Underline;
                }
                else
                {
                    l_this.Underline = Font.Underline;
                }
            }
            else
            {
                l_this.Name = Font.Name;
                l_this.SourceID = Font.SourceID;
                l_this.Bold = Font.Bold;
                l_this.Italic = Font.Italic;
                l_this.Size = Font.Size;
                l_this.Underline = Font.Underline;
            }

            return l_this;
        }

        /// <summary>
        /// The first non-null ForeColor walking up from this section wins. It returns null when the
        /// whole chain leaves it unset.
        /// </summary>
        public string GetForeColor()
        {
            if (ForeColor == null)
            {
                if (Parent == null)
                {
                    return null;
                }
                else
                {
                    return Parent.GetForeColor();
                }
            }
            else
            {
                return ForeColor;
            }
        }
    }
}
