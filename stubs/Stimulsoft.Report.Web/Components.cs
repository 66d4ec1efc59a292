// Stand-in for Stimulsoft Reports.Web (Stimulsoft.Report.dll, commercial, not served): the report
// components (pages, bands, panels, texts) the Time web site (102) lays reports out with. They keep
// their properties and children; StiReport.Render writes their texts, nothing is drawn.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.Components
{
    public enum StiPageOrientation { Portrait, Landscape }

    public enum StiGroupSortDirection { Ascending, Descending, None }

    public class StiComponent
    {
        public string Name { get; set; }
        public RectangleD ClientRectangle { get; set; }
        public StiContainer Parent { get; set; }
        public StiBorder Border { get; set; }
        public StiBrush Brush { get; set; }

        public double Width
        {
            get { return ClientRectangle.Width; }
            set { ClientRectangle = new RectangleD(ClientRectangle.X, ClientRectangle.Y, value, ClientRectangle.Height); }
        }
    }

    public class StiComponentsCollection : List<StiComponent>
    {
        public StiComponent this[string name]
        {
            get { return this.FirstOrDefault(n => n.Name == name); }
        }
    }

    public class StiContainer : StiComponent
    {
        public StiComponentsCollection Components { get; } = new StiComponentsCollection();
        public List<StiCondition> Conditions { get; } = new List<StiCondition>();
    }

    public class StiPanel : StiContainer
    {
    }

    public class StiPage : StiContainer
    {
        public StiPageOrientation Orientation { get; set; }
    }

    public class StiDataBand : StiContainer
    {
        /// <summary>Sort order: "ASC"/"DESC" followed by column names.</summary>
        public string[] Sort { get; set; }

        /// <summary>The data source or business object whose rows the band lists.</summary>
        public string DataSourceName { get; set; }
    }

    public class StiGroupHeaderBand : StiContainer
    {
        public StiGroupSortDirection SortDirection { get; set; }
        public StiGroupConditionExpression Condition { get; set; } = new StiGroupConditionExpression();
    }

    /// <summary>The expression a group header groups its rows by.</summary>
    public class StiGroupConditionExpression
    {
        public string Value { get; set; }
    }

    public class StiGroupFooterBand : StiContainer
    {
    }

    public class StiSimpleText : StiComponent
    {
        public string Text { get; set; }
    }

    public class StiText : StiSimpleText
    {
        public Font Font { get; set; }
        public StiVertAlignment VertAlignment { get; set; }
        public StiTextHorAlignment HorAlignment { get; set; }
        public StiTextOptions TextOptions { get; set; }
        public StiFormatService TextFormat { get; set; }
        public bool WordWrap { get; set; }
    }

    /// <summary>Highlights a component when its expression holds.</summary>
    public class StiCondition
    {
        public StiCondition(string expression, Color textColor, Color backColor, Font font, bool enabled)
        {
            Expression = expression;
            TextColor = textColor;
            BackColor = backColor;
            Font = font;
            Enabled = enabled;
        }

        public string Expression { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public bool Enabled { get; set; }
    }
}

namespace Stimulsoft.Report.Components.TextFormats
{
    public abstract class StiFormatService
    {
    }

    public class StiGeneralFormatService : StiFormatService
    {
    }
}
