// Stand-in for Stimulsoft Reports.Web (Stimulsoft.Base.dll, commercial, not served): the drawing
// types the Time web site (102) builds report layouts with. They hold the values they are given.
using System.Drawing;
using System.Drawing.Text;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Holds layout values for reports: alignments, border sides (All is the four sides combined)
    /// and pen styles, a rectangle in doubles, and border, solid brush and text options that only
    /// keep what their constructors and setters are given; nothing here draws.
    /// </summary>
    public enum StiVertAlignment { Top, Center, Bottom }

    public enum StiTextHorAlignment { Left, Center, Right, Width }

    [System.Flags]
    public enum StiBorderSides { None = 0, Top = 1, Left = 2, Right = 4, Bottom = 8, All = 15 }

    public enum StiPenStyle { Solid, Dash, DashDot, DashDotDot, Dot, Double, None }

    public struct RectangleD
    {
        public RectangleD(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class StiBorder
    {
        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style)
        {
            Side = side;
            Color = color;
            Size = size;
            Style = style;
        }

        public StiBorderSides Side { get; set; }
        public Color Color { get; set; }
        public double Size { get; set; }
        public StiPenStyle Style { get; set; }
    }

    public abstract class StiBrush
    {
    }

    public class StiSolidBrush : StiBrush
    {
        public StiSolidBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class StiTextOptions
    {
        public StiTextOptions(bool rightToLeft, bool lineLimit, bool wordWrap, float angle, HotkeyPrefix hotkeyPrefix, StringTrimming trimming)
        {
            RightToLeft = rightToLeft;
            LineLimit = lineLimit;
            WordWrap = wordWrap;
            Angle = angle;
            HotkeyPrefix = hotkeyPrefix;
            Trimming = trimming;
        }

        public bool RightToLeft { get; set; }
        public bool LineLimit { get; set; }
        public bool WordWrap { get; set; }
        public float Angle { get; set; }
        public HotkeyPrefix HotkeyPrefix { get; set; }
        public StringTrimming Trimming { get; set; }
    }
}
