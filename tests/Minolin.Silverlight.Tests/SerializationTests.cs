/*
 * These types map onto XML through attributes, and the tests round-trip them through the Solmevel
 * XmlSerializer to check each mapping kind and that values survive the trip. XmlSerializable names
 * the element a type is written as, XmlAttribute and XmlElement map properties to attributes and
 * child elements, XmlElementContent maps a property to the element's text, and ItemElementName
 * names the elements written for each item of a list. The types cover nesting, a type that
 * contains itself, list types with their own properties, arrays and lists of simple values,
 * nullable and base64 values, and attribute ordering. The DataFormatter tests parse datatable XML
 * into rows and a SchemaManager, then read cells and compute sums, averages and maxima through
 * that schema.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Solmevel.Silverlight.Serialization;
using Xunit;

namespace Minolin.Silverlight.Tests
{
    /// <summary>
    /// Order combines attributes, a nested element and a list property, so one round trip covers
    /// each mapping kind.
    /// </summary>
    [XmlSerializable(Name = "order")]
    public class Order
    {
        [XmlAttribute(Name = "id")]
        public int ID { get; set; }

        [XmlAttribute(Name = "customer")]
        public string Customer { get; set; }

        [XmlElement(Name = "address")]
        public Address Address { get; set; }

        /// <summary>
        /// ItemElementName on the property names the element written for each item of the list.
        /// </summary>
        [XmlElement(Name = "lines", ItemElementName = "line")]
        public OrderLines Lines { get; set; }
    }

    [XmlSerializable(Name = "address")]
    public class Address
    {
        [XmlAttribute(Name = "city")]
        public string City { get; set; }

        /// <summary>
        /// Street becomes the text inside the address element, next to the City attribute.
        /// </summary>
        [XmlElementContent]
        public string Street { get; set; }
    }

    /// <summary>
    /// A list type carries its own element and item names, so it can stand as an element by itself.
    /// </summary>
    [XmlSerializable(Name = "lines", ItemElementName = "line")]
    public class OrderLines : List<OrderLine>
    {
    }

    [XmlSerializable(Name = "line")]
    public class OrderLine
    {
        [XmlAttribute(Name = "product")]
        public string Product { get; set; }

        [XmlAttribute(Name = "quantity")]
        public short Quantity { get; set; }
    }

    [XmlSerializable(Name = "parcel")]
    public class Parcel
    {
        /// <summary>
        /// Order = 1 ranks Note after the address element; the deserialize test checks the
        /// attribute is still read from the start tag.
        /// </summary>
        [XmlAttribute(Name = "note", Order = 1)]
        public string Note { get; set; }

        [XmlElement(Name = "address")]
        public Address Address { get; set; }
    }

    /// <summary>
    /// TreeNode contains itself, so the serializer has to handle a recursive type; a null Child
    /// ends the chain.
    /// </summary>
    [XmlSerializable(Name = "node")]
    public class TreeNode
    {
        [XmlAttribute(Name = "name")]
        public string Name { get; set; }

        [XmlElement(Name = "child")]
        public TreeNode Child { get; set; }
    }

    /// <summary>
    /// Shipment is both a list of lines and a holder of an element property, so items and the
    /// address are written inside the same element.
    /// </summary>
    [XmlSerializable(Name = "shipment", ItemElementName = "line")]
    public class Shipment : List<OrderLine>
    {
        [XmlElement(Name = "address")]
        public Address Address { get; set; }
    }

    /// <summary>
    /// A list of plain strings, each written as an item element.
    /// </summary>
    [XmlSerializable(Name = "tags", ItemElementName = "tag")]
    public class Tags : List<string>
    {
    }

    /// <summary>
    /// Sheet covers an array, a list of simple values, a nullable attribute, a string element and a
    /// base64 byte array.
    /// </summary>
    [XmlSerializable(Name = "sheet")]
    public class Sheet
    {
        [XmlElement(Name = "scores", ItemElementName = "score")]
        public int[] Scores { get; set; }

        [XmlElement(Name = "tags", ItemElementName = "tag")]
        public Tags Tags { get; set; }

        [XmlAttribute(Name = "rank")]
        public int? Rank { get; set; }

        [XmlElement(Name = "note")]
        public string Note { get; set; }

        [XmlBase64Element(Name = "photo")]
        public byte[] Photo { get; set; }
    }

    public class SerializationTests
    {
        /// <summary>
        /// Serializes into a StringWriter and deserializes that text into a new instance of the
        /// same type, so each test compares the copy with what went in.
        /// </summary>
        static T RoundTrip<T>(T value) where T : class
        {
            var serializer = new XmlSerializer();
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return serializer.Deserialize<T>(writer.ToString());
            }
        }

        [Fact]
        public void Serializer_RoundTrips_ObjectGraph()
        {
            var order = new Order
            {
                ID = 7,
                Customer = "Ali & Sons",
                Address = new Address { City = "Tehran", Street = "Valiasr <12>" },
                Lines = new OrderLines { new OrderLine { Product = "Pen", Quantity = 3 }, new OrderLine { Product = "Ink", Quantity = -1 } }
            };
            Order copy = RoundTrip(order);

            Assert.Equal(7, copy.ID);
            Assert.Equal("Ali & Sons", copy.Customer);
            Assert.Equal("Tehran", copy.Address.City);
            Assert.Equal("Valiasr <12>", copy.Address.Street);
            Assert.Equal(new[] { "Pen", "Ink" }, copy.Lines.ConvertAll(n => n.Product));
            Assert.Equal(new short[] { 3, -1 }, copy.Lines.ConvertAll(n => n.Quantity));
        }

        [Fact]
        public void Serializer_RoundTrips_A_Type_Nested_In_Itself()
        {
            TreeNode copy = RoundTrip(new TreeNode { Name = "root", Child = new TreeNode { Name = "leaf" } });

            Assert.Equal("root", copy.Name);
            Assert.Equal("leaf", copy.Child.Name);
            // A null Child comes back as null, so the recursion ends after the leaf.
            Assert.Null(copy.Child.Child);
        }

        [Fact]
        public void Serializer_RoundTrips_A_List_With_Element_Properties()
        {
            // The loop runs once with one line and once with no lines, so the address must survive
            // whether or not there are items.
            foreach (var shipment in new[] { new Shipment { new OrderLine { Product = "Pen", Quantity = 3 } }, new Shipment() })
            {
                shipment.Address = new Address { City = "Tehran", Street = "Valiasr" };
                Shipment copy = RoundTrip(shipment);

                Assert.Equal("Tehran", copy.Address.City);
                Assert.Equal(shipment.ConvertAll(n => n.Product), copy.ConvertAll(n => n.Product));
            }
        }

        [Fact]
        public void Serializer_RoundTrips_Arrays_And_Lists_Of_Simple_Values()
        {
            Sheet copy = RoundTrip(new Sheet { Scores = new[] { 4, 7 }, Tags = new Tags { "a", "b" } });

            Assert.Equal(new[] { 4, 7 }, copy.Scores);
            Assert.Equal(new[] { "a", "b" }, copy.Tags);
        }

        [Fact]
        public void Serializer_RoundTrips_Empty_And_Unset_Values()
        {
            // An empty array comes back empty rather than null, and an empty Note stays an empty
            // string, while the unset Rank and Photo come back null.
            Sheet copy = RoundTrip(new Sheet { Scores = new int[0], Note = "" });

            Assert.Empty(copy.Scores);
            Assert.Null(copy.Rank);
            Assert.Equal("", copy.Note);
            Assert.Null(copy.Photo);
        }

        [Fact]
        public void Deserialize_Sets_An_Attribute_Ordered_After_The_Elements()
        {
            var parcel = new XmlSerializer().Deserialize<Parcel>("<parcel note=\"fragile\"><address city=\"Tehran\">Valiasr</address></parcel>");
            Assert.Equal("fragile", parcel.Note);
            Assert.Equal("Tehran", parcel.Address.City);
        }

        [Fact]
        public void Deserialize_WrongRoot_Throws()
        {
            // The root element must match the name declared on Order; a different root makes
            // Deserialize throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new XmlSerializer().Deserialize<Order>("<invoice id=\"1\"/>"));
        }

        /// <summary>
        /// Two columns, Minutes as UInt32 and Late as nullable Int32; every row holds 4000000000
        /// minutes, and the second row's Late is null through the null="1" attribute.
        /// </summary>
        const string Table = "<datatable name=\"t\"><columns><column id=\"1\" name=\"Minutes\" type=\"System.UInt32\"/><column id=\"2\" name=\"Late\" type=\"System.Nullable`1[System.Int32]\"/></columns>"
            + "<rows><row><col id=\"1\">4000000000</col><col id=\"2\">1</col></row><row><col id=\"1\">4000000000</col><col id=\"2\" null=\"1\"/></row><row><col id=\"1\">4000000000</col><col id=\"2\">2</col></row></rows></datatable>";

        [Fact]
        public void DataTable_Aggregates_WidenAndSkipNulls()
        {
            List<object> rows;
            SchemaManager schema;
            DataFormatter.Deserialize(Table, false, out rows, out schema);

            Assert.Equal(3, rows.Count);
            // Three times 4,000,000,000 is 12,000,000,000, more than a UInt32 can hold, so Sum
            // widens the result to long.
            Assert.Equal(12000000000L, schema.Sum(rows, "Minutes"));
            // The null cell is skipped, so the sum is 1 + 2 = 3.
            Assert.Equal(3L, schema.Sum(rows, "Late"));
            // A null counts as zero in the average: (1 + 0 + 2) / 3.
            Assert.Equal(1m, schema.Average(rows, "Late"));
            // Max returns a value of the column's own type, uint, rather than a widened one.
            Assert.Equal(4000000000u, schema.Max(rows, "Minutes"));
        }

        [Fact]
        public void DataTable_EmptyCell_KeepsTheCellsAfterIt()
        {
            List<object> rows;
            SchemaManager schema;
            // The first row's empty cell is an opening and closing tag pair and the second row's
            // is self-closing; in both forms the following Code cell must still be read.
            DataFormatter.Deserialize("<datatable name=\"e\"><columns><column id=\"1\" name=\"Note\" type=\"System.String\"/><column id=\"2\" name=\"Code\" type=\"System.Int32\"/></columns>"
                + "<rows><row><col id=\"1\"></col><col id=\"2\">7</col></row><row><col id=\"1\"/><col id=\"2\">8</col></row></rows></datatable>", false, out rows, out schema);

            Assert.Equal(2, rows.Count);
            Assert.Equal("", schema[rows[0], "Note"]);
            Assert.Equal(7, schema[rows[0], "Code"]);
            Assert.Equal(8, schema[rows[1], "Code"]);
        }

        [Fact]
        public void DataTable_Reads_Doubles_And_Dates_Whatever_The_Culture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // German culture uses a comma for decimals and puts the day first, so reading by
                // the current culture would misread both cells.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                List<object> rows;
                SchemaManager schema;
                DataFormatter.Deserialize("<datatable name=\"c\"><columns><column id=\"1\" name=\"Hours\" type=\"System.Double\"/><column id=\"2\" name=\"Day\" type=\"System.DateTime\"/></columns>"
                    + "<rows><row><col id=\"1\">1.5</col><col id=\"2\">03/04/2020</col></row></rows></datatable>", false, out rows, out schema);

                // The cells are read in a fixed form: a dot as the decimal separator and the month
                // before the day, so 03/04/2020 is 4 March.
                Assert.Equal(1.5, schema[rows[0], "Hours"]);
                Assert.Equal(new DateTime(2020, 3, 4), schema[rows[0], "Day"]);
            }
            finally
            {
                // Restoring the thread culture keeps the German setting from leaking into other
                // tests on the same thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DataTable_WithoutColumns_Throws()
        {
            List<object> rows;
            SchemaManager schema;
            // A datatable with no columns element cannot be read, and Deserialize throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => DataFormatter.Deserialize("<datatable name=\"t\"><rows/></datatable>", true, out rows, out schema));
        }
    }
}
