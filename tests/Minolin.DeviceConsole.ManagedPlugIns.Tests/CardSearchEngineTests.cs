/*
 * Loads the card search-engine plug-in from a fresh SearchEngine folder and checks how it maps
 * card codes to employee IDs. Find returns the owning ID or null, a duplicate card stays with its
 * first owner, and removing an employee drops every card it has. Cards are registered in
 * CommonUtility's binary form and looked up by their ASCII bytes.
 */
using System.Linq;
using System.Text;
using Minolin.DeviceConsole.Service.PlugIn;
using Xunit;

namespace Minolin.DeviceConsole.ManagedPlugIns.Tests
{
    public class CardSearchEngineTests
    {
        const string Key = "Minolin.DeviceConsole.PlugIn.CardSearchEngine.CardSearchEngine";

        static ISearchEngine Create()
        {
            var factory = PlugInFolder.Load("SearchEngine", "Minolin.DeviceConsole.PlugIn.CardSearchEngine.dll", n => new SearchEngineFactory(n));
            // The folder holds one assembly, so the factory must list exactly this one key.
            Assert.Equal(new[] { Key }, factory.GetPlugIns().ToArray());
            return factory.CreatePlugInInstance(Key);
        }

        /// <summary>
        /// The raw bytes that Find takes for a card code.
        /// </summary>
        static byte[] Card(string code) => Encoding.ASCII.GetBytes(code);

        [Fact]
        public void FindsACardAmongThoseItWasGivenAndNotAnUnknownOne()
        {
            var engine = Create();
            Assert.Equal(1, engine.SupportedCategoryID);
            Assert.Equal(DeviceIdentificationType.RawString, engine.SupportedIdentificationType);
            engine.AddIdentificationInfo(CommonUtility.ConvertCardsToBinary(new[] { "00A1B2C3", "00D4E5F6" }), 7);
            engine.AddIdentificationInfo(CommonUtility.ConvertCardsToBinary(new[] { "12345678" }), 8);

            Assert.Equal(7, engine.Find(Card("00D4E5F6")));
            Assert.Equal(8, engine.Find(Card("12345678")));
            // A code that was never added gives null, not an employee ID.
            Assert.Null(engine.Find(Card("99999999")));
        }

        [Fact]
        public void TheFirstOwnerKeepsACardUntilItIsRemoved()
        {
            var engine = Create();
            engine.AddIdentificationInfo(CommonUtility.ConvertCardsToBinary(new[] { "BBBB" }), 1);
            engine.AddIdentificationInfo(CommonUtility.ConvertCardsToBinary(new[] { "BBBB" }), 2);
            Assert.Equal(1, engine.Find(Card("BBBB")));

            engine.RemoveIdentificationInfo(1);
            // Removing the first owner removes the card itself, and the second owner does not take
            // it over.
            Assert.Null(engine.Find(Card("BBBB")));
            // Removing an ID with no cards is expected to complete without an exception.
            engine.RemoveIdentificationInfo(3);
        }

        [Fact]
        public void RemovingAnEmployeeRemovesEveryCardOfIt()
        {
            var engine = Create();
            engine.AddIdentificationInfo(CommonUtility.ConvertCardsToBinary(new[] { "00A1B2C3", "00D4E5F6" }), 7);
            engine.RemoveIdentificationInfo(7);
            Assert.Null(engine.Find(Card("00A1B2C3")));
            Assert.Null(engine.Find(Card("00D4E5F6")));
        }
    }
}
