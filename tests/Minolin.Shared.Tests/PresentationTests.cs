/*
 * Tests how ResourceUtility builds name and ID lists from a static string property found by name,
 * and checks the patterns in CommonRegex. TestResources stands in for a generated resources class
 * so the lists have fixed input.
 */
using System.Linq;
using Minolin.Presentation;
using Minolin.Presentation.Markup;
using Xunit;

namespace Minolin.Shared.Tests
{
    public class PresentationTests
    {
        // Shaped like a designer Resources class: internal static strings.
        private class TestResources
        {
            internal static string Colors { get { return "Red/Green/Blue"; } }
            internal static string Levels { get { return "Low/5/High/9/End/x"; } }
            internal static string Sizes { get { return "Small/1/Large/7"; } }
        }

        [Fact]
        public void NameIDPairsFromResource()
        {
            // Default extraction splits on slashes and numbers the names from one in order, so
            // three colours get 1, 2 and 3.
            var colors = ResourceUtility.CreateNameIDPair(typeof(TestResources), "Colors");
            Assert.Equal(new[] { "1:Red", "2:Green", "3:Blue" }, colors.Select(n => n.ID + ":" + n.ToString()));
            // A second request for the same property returns the same cached list instance.
            Assert.Same(colors, ResourceUtility.CreateNameIDPair(typeof(TestResources), "Colors"));
        }

        [Fact]
        public void NameIDPairsCustomStopsAtBadIdAndMissingNameIsEmpty()
        {
            var levels = ResourceUtility.CreateNameIDPair(typeof(TestResources), "Levels", ExtractType.Custom);
            // Custom extraction reads name and ID pairs; the pair End/x has no numeric ID, so
            // reading stops there and End is left out.
            Assert.Equal(new[] { "5:Low", "9:High" }, levels.Select(n => n.ID + ":" + n.Name));
            // A property that does not exist gives an empty list, not an exception.
            Assert.Empty(ResourceUtility.CreateNameIDPair(typeof(TestResources), "Missing"));
            // A second request keeps the custom IDs, also when the first equals the base ID.
            ResourceUtility.CreateNameIDPair(typeof(TestResources), "Sizes", ExtractType.Custom);
            Assert.Equal(new[] { 1, 7 }, ResourceUtility.CreateNameIDPair(typeof(TestResources), "Sizes", ExtractType.Custom).Select(n => n.ID));
        }

        [Fact]
        public void CommonRegexAcceptsAndRejects()
        {
            Assert.Matches(CommonRegex.Email, "first.last_1@mail-host.example.com");
            // A leading dot or a space in the local part is rejected.
            Assert.DoesNotMatch(CommonRegex.Email, ".first@example.com");
            Assert.DoesNotMatch(CommonRegex.Email, "first last@example.com");

            Assert.Matches(CommonRegex.HumanName, "Jane Doe");
            // Letters of a non-Latin script are accepted as well.
            Assert.Matches(CommonRegex.HumanName, "\u0639\u0644\u06CC \u0631\u0636\u0627");
            // A one-letter word, a double space and digits are each rejected.
            Assert.DoesNotMatch(CommonRegex.HumanName, "J Doe");
            Assert.DoesNotMatch(CommonRegex.HumanName, "Jane  Doe");
            Assert.DoesNotMatch(CommonRegex.HumanName, "Jane2");

            // An XML name may start with an underscore and contain digits, hyphens and dots, but
            // may not start with a digit; a full name allows only one prefix colon.
            Assert.Matches(CommonRegex.XmlName, "_item-1.a");
            Assert.DoesNotMatch(CommonRegex.XmlName, "1item");
            Assert.Matches(CommonRegex.XmlFullName, "ns:item");
            Assert.DoesNotMatch(CommonRegex.XmlFullName, "a:b:c");
        }
    }
}
