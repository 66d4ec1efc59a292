/*
 * Checks the generated Resource class: every public static string property must return non-empty
 * text. The slash-separated OtherVacationTypes list must also have the same number of items, more
 * than one, in the fa and en cultures.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using Minolin.Time.WebResource;
using Xunit;

namespace Minolin.Time.Tests
{
    public class WebResourceTests
    {
        [Fact]
        public void EveryDesignerNameHasItsText()
        {
            var missing = typeof(Resource).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(n => n.PropertyType == typeof(string) && string.IsNullOrEmpty((string)n.GetValue(null, null)))
                .Select(n => n.Name);
            Assert.Empty(missing);

            // 081 reads the lists once per culture and pairs their items by index.
            var fa = Resource.ResourceManager.GetString("OtherVacationTypes", new CultureInfo("fa")).Split('/');
            var en = Resource.ResourceManager.GetString("OtherVacationTypes", new CultureInfo("en")).Split('/');
            // Equal counts keep pairing by index in step, and more than one item shows the text
            // was split.
            Assert.Equal(fa.Length, en.Length);
            Assert.True(fa.Length > 1);
        }
    }
}
