/*
 * Generates a captcha: a random text drawn character by character onto a white bitmap, each glyph
 * at a random size and tilt, then crossed by random straight lines and Bezier curves. Captcha owns
 * one shared Random, and its Next and RandomColor serve CaptchaString, which builds the text from
 * a character pool, and CaptchaLines, which makes the pens. Text and Image are each computed once
 * and cached, so settings changed after the first read have no effect on them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace Solmevel.Web
{
    /// <summary>
    /// A captcha picture: a random text of MinLength..MaxLength characters drawn with turned
    /// characters, crossed by straight lines and curves. The text and the picture are made on the
    /// first read of <see cref="Text"/> or <see cref="Image"/>.
    /// </summary>
    public class Captcha
    {
        /// <summary>
        /// Shared by every captcha in the process; Next locks on it so concurrent requests can draw
        /// from it.
        /// </summary>
        private static readonly Random Random = new Random();
        private string prvText;
        private Image prvImage;

        public Captcha(int width, int height, int minLength, int maxLength)
        {
            Width = width;
            Height = height;
            MinLength = minLength;
            MaxLength = maxLength;
            // Curves stay off unless HasCurves is set, so by default only straight lines are
            // drawn.
            HasLines = true;
            String = new CaptchaString();
            Lines = new CaptchaLines();
            Curves = new CaptchaLines();
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int MinLength { get; private set; }
        public int MaxLength { get; private set; }
        public bool HasLines { get; set; }
        public bool HasCurves { get; set; }
        public CaptchaString String { get; private set; }
        public CaptchaLines Lines { get; private set; }
        public CaptchaLines Curves { get; private set; }

        public string Text
        {
            get
            {
                // Both bounds are inclusive: MinLength 4 and MaxLength 6 give 4, 5 or 6
                // characters.
                if (prvText == null)
                    prvText = String.Generate(Next(MinLength, MaxLength));
                return prvText;
            }
        }

        public Image Image
        {
            get
            {
                if (prvImage == null)
                    prvImage = Draw();
                return prvImage;
            }
        }

        private Image Draw()
        {
            // Reading Text here generates it first if needed, so the picture always shows the
            // cached string.
            string text = Text;
            var bitmap = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);
                // Each character gets an equal horizontal slot: width 200 and 5 characters give 40
                // px, so character 2 is centred at 100. Max keeps an empty text from dividing by
                // zero.
                float step = (float)Width / Math.Max(1, text.Length);
                for (int i = 0; i < text.Length; i++)
                {
                    using (var font = new Font(String.Font, Next(String.MinSize, String.MaxSize), FontStyle.Bold, GraphicsUnit.Pixel))
                    using (var brush = new SolidBrush(String.ColorRandom ? RandomColor() : String.NormalColor))
                    {
                        // The translate and rotate below apply to one glyph only; restoring the
                        // state stops them from piling up on the next character.
                        var state = g.Save();
                        g.TranslateTransform(step * i + step / 2, Height / 2f);
                        g.RotateTransform(Next(String.MinRotation, String.MaxRotation));
                        SizeF size = g.MeasureString(text[i].ToString(), font);
                        // Offsetting by half the measured size centres the glyph on the translated
                        // origin, so it turns about its own middle.
                        g.DrawString(text[i].ToString(), font, brush, -size.Width / 2, -size.Height / 2);
                        g.Restore(state);
                    }
                }
                if (HasLines)
                {
                    // The count is inclusive; the default of 5 to 5 draws exactly five lines.
                    for (int i = Next(Lines.MinNumberOfLines, Lines.MaxNumberOfLines); i > 0; i--)
                        using (var pen = Lines.CreatePen())
                            g.DrawLine(pen, RandomPoint(), RandomPoint());
                }
                if (HasCurves)
                {
                    for (int i = Next(Curves.MinNumberOfLines, Curves.MaxNumberOfLines); i > 0; i--)
                        using (var pen = Curves.CreatePen())
                            g.DrawBezier(pen, RandomPoint(), RandomPoint(), RandomPoint(), RandomPoint());
                }
            }
            return bitmap;
        }

        private Point RandomPoint()
        {
            return new Point(Next(0, Width), Next(0, Height));
        }

        internal static int Next(int min, int max)
        {
            // Reversed or equal bounds give min instead of throwing; otherwise max + 1 makes max
            // itself a possible result.
            lock (Random)
                return min >= max ? min : Random.Next(min, max + 1);
        }

        internal static Color RandomColor()
        {
            // Each channel stays at 160 or below, so random colours stay dark against the white
            // background.
            return Color.FromArgb(Next(0, 160), Next(0, 160), Next(0, 160));
        }
    }

    /// <summary>How the captcha text is chosen and drawn.</summary>
    public class CaptchaString
    {
        private const string Upper = "ABCDEFGHJKLMNPQRSTUVWXYZ";
        private const string Lower = "abcdefghijkmnpqrstuvwxyz";
        private const string Digits = "23456789";
        private const string Symbols = "#$%&@?+=";

        public CaptchaString()
        {
            HasDigits = true;
            MinRotation = -40;
            MaxRotation = 40;
            MinSize = 20;
            MaxSize = 30;
            NormalColor = Color.Black;
            Font = "Verdana";
        }

        public bool HasSymbols { get; set; }
        public bool HasDigits { get; set; }
        public bool HasLower { get; set; }
        public int MaxRotation { get; set; }
        public int MinRotation { get; set; }
        public bool ColorRandom { get; set; }
        public int MaxSize { get; set; }
        public int MinSize { get; set; }
        public Color NormalColor { get; set; }
        public string Font { get; set; }

        internal string Generate(int length)
        {
            // Upper is always in the pool, so it is never empty; the defaults give 24 letters and
            // 8 digits, 32 characters.
            string chars = Upper + (HasLower ? Lower : "") + (HasDigits ? Digits : "") + (HasSymbols ? Symbols : "");
            var text = new StringBuilder(length);
            for (int i = 0; i < length; i++)
                text.Append(chars[Captcha.Next(0, chars.Length - 1)]);
            return text.ToString();
        }
    }

    /// <summary>How many lines (or curves) cross the captcha, and how they are drawn.</summary>
    public class CaptchaLines
    {
        public CaptchaLines()
        {
            MinNumberOfLines = 5;
            MaxNumberOfLines = 5;
            MinLineWidth = 1;
            MaxLineWidth = 1;
            NormalColor = Color.Black;
        }

        public bool ColorRandom { get; set; }
        public int MaxNumberOfLines { get; set; }
        public int MinNumberOfLines { get; set; }
        public int MinLineWidth { get; set; }
        public int MaxLineWidth { get; set; }
        public Color NormalColor { get; set; }

        internal Pen CreatePen()
        {
            // The width is a whole number picked between MinLineWidth and MaxLineWidth inclusive,
            // each pen separately.
            return new Pen(ColorRandom ? Captcha.RandomColor() : NormalColor, Captcha.Next(MinLineWidth, MaxLineWidth));
        }
    }
}
