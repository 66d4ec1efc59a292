/*
 * Checks a full round trip of the traffic import format: one instance's SaveData writes the
 * separators, calendar flag, field list and traffic type mappings, and a fresh instance's LoadData
 * must return them.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.UI;
using Minolin.Presentation.Markup;
using Solmevel.Presentation;
using Xunit;

namespace Minolin.DeviceConsole.UI.Tests
{
    public class ImportTrafficFormatIniTests
    {
        [Fact]
        public void SavedImportFormatIsReadBackInTheNextSession()
        {
            var saved = new ImportTrafficFormatIni();
            // ID -1 with the name "|" is a custom separator. Its name must survive as well as its
            // ID.
            saved.RecordSeparatorTypeItem = new NameIDPair(-1, "|");
            saved.FieldSeparatorTypeItem = new NameIDPair(2, "Semicolon");
            saved.DateFormatItem = new NameIDPair(1, "yyyy/MM/dd");
            saved.IsGregorian = true;
            saved.Fields = new ObservableCollection<ImportFieldItem>();
            saved.Fields.Add(new ImportFieldItem { Field = new NameIDPair(1, "Personnel code"), CharCount = 6, LeftText = "<" });
            saved.ImportTrafficTypes = new ObservableCollection<ImportTrafficType>();
            saved.ImportTrafficTypes.Add(new ImportTrafficType { ID = TrafficType.Exit, TrafficTypeFrom = "O" });
            saved.SaveData();

            // A separate instance, so every value asserted below can only come from what SaveData
            // wrote.
            var loaded = new ImportTrafficFormatIni();
            loaded.LoadData();

            Assert.Equal(-1, loaded.RecordSeparatorTypeItem.ID);
            Assert.Equal("|", loaded.RecordSeparatorTypeItem.Name);
            Assert.Equal(2, loaded.FieldSeparatorTypeItem.ID);
            Assert.True(loaded.IsGregorian);
            Assert.Single(loaded.Fields);
            Assert.Equal(6, loaded.Fields[0].CharCount);
            Assert.Equal("<", loaded.Fields[0].LeftText);
            Assert.Equal(1, loaded.Fields[0].Field.ID);
            Assert.Equal("O", loaded.ImportTrafficTypes[0].TrafficTypeFrom);
        }
    }
}
