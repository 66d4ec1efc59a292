using Solmevel.Silverlight.Serialization;


namespace Solmevel.Silverlight.ReportGenerator.DOM
{
    /// <summary>
    /// A class defining the border surrounding an element.
    /// </summary>
    [XmlSerializable(Name = "border")]
    public class ReportBorder : ReportEntity
    {
        public ReportBorder(Report root)
            : base(root)
        {
        }

        /// <summary>
        /// Gets or sets the color for the border.
        /// </summary>
        [XmlAttribute(Name = "color")]
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets the thickness of the border.
        /// </summary>
        [XmlAttribute(Name = "thickness")]
        public float? Thickness { get; set; }

        /// <summary>
        /// Gets or sets the visual style of the border.
        /// </summary>
        [XmlAttribute(Name = "style")]
        public BorderStyle? Style { get; set; }

        /// <summary>
        /// Gets or sets the information for the top border (Overrides "all" border information)
        /// </summary>
        [XmlElement(Name = "top")]
        public ReportBorderSideType Top { get; set; }

        /// <summary>
        /// Gets or sets the information for the left border (Overrides "all" border information)
        /// </summary>
        [XmlElement(Name = "left")]
        public ReportBorderSideType Left { get; set; }

        /// <summary>
        /// Gets or sets the information for the right border (Overrides "all" border information)
        /// </summary>
        [XmlElement(Name = "right")]
        public ReportBorderSideType Right { get; set; }

        /// <summary>
        /// Gets or sets the information for the bottom border (Overrides "all" border information)
        /// </summary>
        [XmlElement(Name = "bottom")]
        public ReportBorderSideType Bottom { get; set; }

        /// <summary>
        /// Expands the general Color, Thickness and Style onto four separate sides, and
        /// side-specific values override them. A missing side, or a value a side leaves unset,
        /// takes the general values.
        /// </summary>
        public ReportBorder Translate()
        {
            // The result is detached (null root) and new each time, so GetBorder can fill its null
            // fields from the parent without changing the deserialised template.
            ReportBorder border = new ReportBorder(null);
            border.Top = new ReportBorderSideType(null);
            border.Left = new ReportBorderSideType(null);
            border.Right = new ReportBorderSideType(null);
            border.Bottom = new ReportBorderSideType(null);
            if (Top == null && Left == null && Right == null && Bottom == null)
            {
                border.Top.Color = Color;
                border.Top.Thickness = Thickness;
                border.Top.Style = Style;
                border.Left.Color = Color;
                border.Left.Thickness = Thickness;
                border.Left.Style = Style;
                border.Right.Color = Color;
                border.Right.Thickness = Thickness;
                border.Right.Style = Style;
                border.Bottom.Color = Color;
                border.Bottom.Thickness = Thickness;
                border.Bottom.Style = Style;
            }
            else
            {
                if (Top == null || Top.Color == null)
                {
                    border.Top.Color = Color;
                }
                else
                {
                    border.Top.Color = Top.Color;
                }
                if(Top == null || Top.Thickness==null)
                {
                    border.Top.Thickness = Thickness;
                }
                else
                {
                    border.Top.Thickness = Top.Thickness;
                }
                if(Top == null || Top.Style==null)
                {
                    border.Top.Style = Style;
                }
                else
                {
                    border.Top.Style = Top.Style;
                }

                if (Left == null || Left.Color == null)
                {
                    border.Left.Color = Color;
                }
                else
                {
                    border.Left.Color = Left.Color;
                }
                if(Left == null || Left.Thickness==null)
                {
                    border.Left.Thickness = Thickness;
                }
                else
                {
                    border.Left.Thickness = Left.Thickness;
                }
                if(Left == null || Left.Style==null)
                {
                    border.Left.Style = Style;
                }
                else
                {
                    border.Left.Style = Left.Style;
                }

                if (Right == null || Right.Color == null)
                {
                    border.Right.Color = Color;
                }
                else
                {
                    border.Right.Color = Right.Color;
                }
                if(Right == null || Right.Thickness==null)
                {
                    border.Right.Thickness = Thickness;
                }
                else
                {
                    border.Right.Thickness = Right.Thickness;
                }
                if(Right == null || Right.Style==null)
                {
                    border.Right.Style = Style;
                }
                else
                {
                    border.Right.Style = Right.Style;
                }

                if (Bottom == null || Bottom.Color == null)
                {
                    border.Bottom.Color = Color;
                }
                else
                {
                    border.Bottom.Color = Bottom.Color;
                }
                if(Bottom == null || Bottom.Thickness==null)
                {
                    border.Bottom.Thickness = Thickness;
                }
                else
                {
                    border.Bottom.Thickness = Bottom.Thickness;
                }
                if(Bottom == null || Bottom.Style==null)
                {
                    border.Bottom.Style = Style;
                }
                else
                {
                    border.Bottom.Style = Bottom.Style;
                }
            }

            return border;
        }
    }

    /// <summary>
    /// A single border side information class.
    /// </summary>
    [XmlSerializable(Name = "BorderSideType")]
    public class ReportBorderSideType : ReportEntity
    {
        public ReportBorderSideType(Report root) : base(root)
        {
        }

        /// <summary>
        /// Gets or sets the color for the border.
        /// </summary>
        [XmlAttribute(Name = "color")]
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets the thickness of the border.
        /// </summary>
        [XmlAttribute(Name = "thickness")]
        public float? Thickness { get; set; }

        /// <summary>
        /// Gets or sets the visual style of the border.
        /// </summary>
        [XmlAttribute(Name = "style")]
        public BorderStyle? Style { get; set; }
    }
}
