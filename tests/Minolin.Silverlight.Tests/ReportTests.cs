/*
 * Renders an XML report template plus an XML data table into XAML with XamlRenderer. Calls go in
 * this order: LoadRenderingInformation, then LoadData, then CurrentPageIndex, then Transform for
 * that page. The tests check the escaped text in TextBlocks and how rows split into pages by page
 * height less header and footer. They also check the footer value on each page, repeated
 * enumeration over pages, culture-independent size numbers, and how a border's general values fill
 * the sides that are not set.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Solmevel.Silverlight.ReportGenerator;
using Solmevel.Silverlight.ReportGenerator.DOM;
using Xunit;

namespace Minolin.Silverlight.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// A 21 by 10 page with a 2-high header of escaped fixed text. The body is one 1-high row
        /// whose block is bound to field id 1, "Name".
        /// </summary>
        const string Template = @"<?xml version=""1.0"" encoding=""utf-8""?>
<reportdata xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" name=""Users"" width=""21"" height=""10"">
  <header height=""2"">
    <blocks>
      <block top=""0"" left=""0"" width=""10"" height=""1""><content contenttype=""Embeded"">Staff &amp; &lt;guests&gt;</content></block>
    </blocks>
  </header>
  <body xsi:type=""SimpleBodyType"" height=""1"">
    <blocks>
      <block top=""0"" left=""0"" width=""10"" height=""1""><content contenttype=""DataBound"" targetid=""1"" /></block>
    </blocks>
  </body>
  <formatters />
  <customfunctions />
  <fields><field id=""1"" name=""Name"" type=""System.String"" /></fields>
  <parameters />
  <embededfonts />
</reportdata>";

        /// <summary>
        /// Column id 1 matches the template's field id. Row 1 holds escaped quotes so decoding is
        /// checked; the other rows read "User n".
        /// </summary>
        static string Data(int rows)
        {
            var xml = new StringBuilder("<datatable name=\"users\"><columns><column id=\"1\" name=\"Name\" type=\"System.String\"/></columns><rows>");
            for (int i = 1; i <= rows; i++)
                xml.Append("<row><col id=\"1\">").Append(i == 1 ? "Ali &quot;A&quot;" : "User " + i).Append("</col></row>");
            return xml.Append("</rows></datatable>").ToString();
        }

        /// <summary>
        /// Collects the Text attribute of every TextBlock in the XAML presentation namespace, in
        /// document order.
        /// </summary>
        static string[] Texts(string xaml)
        {
            XNamespace ns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            return XDocument.Parse(xaml).Descendants(ns + "TextBlock").Select(n => (string)n.Attribute("Text")).ToArray();
        }

        [Fact]
        public void Template_And_Data_Render_To_Xaml()
        {
            var renderer = new XamlRenderer();
            renderer.LoadRenderingInformation(Template);
            renderer.LoadData(Data(2));
            renderer.CurrentPageIndex = 0;

            string xaml = renderer.Transform();

            Assert.Equal("Users", renderer.TemplateName);
            // The header comes first, then one TextBlock per row. Each entity is decoded exactly
            // once.
            Assert.Equal(new[] { "Staff & <guests>", "Ali \"A\"", "User 2" }, Texts(xaml));
        }

        [Fact]
        public void Rows_Are_Split_Into_Pages()
        {
            var renderer = new XamlRenderer();
            renderer.LoadRenderingInformation(Template);
            renderer.LoadData(Data(10));

            // 10 cm less a 2 cm header leaves room for eight 1 cm rows.
            Assert.Equal(8, renderer.RowsPerPage);
            // Ten rows at eight a page need two pages, the second only partly filled.
            Assert.Equal(2, renderer.TotalPages);
            renderer.CurrentPageIndex = 1;
            // Page index 1 holds rows 9 and 10, and the header is repeated on it.
            Assert.Equal(new[] { "Staff & <guests>", "User 9", "User 10" }, Texts(renderer.Transform()));
            renderer.CurrentPageIndex = 2;
            // An index past the last page throws instead of giving an empty page.
            Assert.Throws<IndexOutOfRangeException>(() => renderer.Transform());
        }

        [Fact]
        public void Footer_On_Each_Page_Reads_That_Pages_Last_Row()
        {
            var renderer = new XamlRenderer();
            // Inserts a footer bound to the same field just before the body element, taking 1 more
            // unit of page height.
            renderer.LoadRenderingInformation(Template.Replace("  <body", "  <footer height=\"1\"><blocks><block top=\"0\" left=\"0\" width=\"10\" height=\"1\"><content contenttype=\"DataBound\" targetid=\"1\" /></block></blocks></footer>\n  <body"));
            renderer.LoadData(Data(10));

            // 10 cm less a 2 cm header and a 1 cm footer leaves seven rows a page.
            renderer.CurrentPageIndex = 0;
            // Page 0 holds rows 1 to 7. The footer is the last TextBlock and shows that page's
            // last row.
            Assert.Equal("User 7", Texts(renderer.Transform()).Last());
            renderer.CurrentPageIndex = 1;
            // Page 1 holds rows 8 to 10, so its footer shows "User 10".
            Assert.Equal("User 10", Texts(renderer.Transform()).Last());
        }

        [Fact]
        public void Foreach_Twice_Gives_Every_Page_Each_Time()
        {
            var renderer = new XamlRenderer();
            renderer.LoadRenderingInformation(Template);
            renderer.LoadData(Data(10));

            // Count enumerates the pages. A second run must start over and find both pages again.
            Assert.Equal(2, renderer.Count());
            Assert.Equal(2, renderer.Count());
        }

        [Fact]
        public void Sizes_Are_Written_With_A_Point_Whatever_The_Culture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE writes decimals with a comma, so a point in the output shows the sizes
                // ignore the culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                var renderer = new XamlRenderer();
                renderer.LoadRenderingInformation(Template);
                renderer.LoadData(Data(1));
                renderer.CurrentPageIndex = 0;

                var sizes = XDocument.Parse(renderer.Transform()).Descendants().Attributes().Where(n => n.Name.LocalName == "Width" || n.Name.LocalName == "Height" || n.Name.LocalName == "Canvas.Left").Select(n => n.Value).ToArray();
                // 21 cm at 96/2.54 units per cm: 21 × 37.795276 = 793.7008. The next value is the
                // 10 cm height: 10 × 37.795276 = 377.9528.
                Assert.Contains("793.7008", sizes);
                Assert.Contains("377.9528", sizes);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Border_Side_Overrides_The_General_Values_Without_A_Top_Side()
        {
            // Only a general colour and a left side are given, and there is no top side. After
            // Translate, every side that was not set takes the general Black, and the left side
            // keeps its own Red.
            var border = new ReportBorder(null) { Color = "Black", Left = new ReportBorderSideType(null) { Color = "Red" } }.Translate();
            Assert.Equal(new[] { "Black", "Red", "Black", "Black" }, new[] { border.Top.Color, border.Left.Color, border.Right.Color, border.Bottom.Color });
        }
    }
}
