/*
 * Tests the fingerprint search-engine plug-in through the service's factory. Create loads the
 * plug-in, checks its three keys and builds one engine. Record makes a one-finger record whose
 * template follows a seed. Some of its bytes can be inverted to act as another capture of the same
 * finger. Each engine is disposed when its test ends.
 */
using System.Linq;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using Xunit;

namespace Minolin.DeviceConsole.PlugIns.Tests
{
    public class SearchEngineTests
    {
        private static ISearchEngine Create(string key)
        {
            var factory = new SearchEngineFactory(PlugInFolders.With("SearchEngine", "Minolin.DeviceConsole.PlugIn.VirdiFingerprintSearchEngine.dll"));
            factory.QueryPlugIns();
            Assert.Equal(new[] { "VirdiFingerprintSearchEngineISO500", "VirdiFingerprintSearchEngineISO600", "VirdiFingerprintSearchEngineUNION400" }, factory.GetPlugIns().OrderBy(n => n));
            return factory.CreatePlugInInstance(key);
        }

        /// <summary>A record of one finger, as a terminal or reader hands it over.</summary>
        internal static byte[] Record(uint userID, byte seed, int changed = 0)
        {
            // Byte i is i*seed+1 cut to a byte, so seed 3 gives 1, 4, 7, and so on; different
            // seeds give unrelated templates.
            var template = Enumerable.Range(0, 400).Select(i => (byte)(i * seed + 1)).ToArray();
            for (int i = 0; i < changed; i++)
                template[i * 3] ^= 0xFF;
            var data = new FingerprintData();
            data.Fingers.Add(new FingerBlock { FingerID = (FingerID)1, Template = template });
            // The record's user ID is not what Find returns; the engine answers with the code
            // given to AddIdentificationInfo.
            return new UCBioApi().ConvertToArray(data, userID);
        }

        [Fact]
        public void EngineFindsTheEmployeeWhoseTemplateItWasGiven()
        {
            using (var engine = Create("VirdiFingerprintSearchEngineISO500"))
            {
                Assert.Equal(6, engine.SupportedCategoryID);
                engine.AddIdentificationInfo(Record(1, 3), 1001);
                engine.AddIdentificationInfo(Record(2, 5), 1002);

                // Another capture of the second employee's finger, a few bytes apart.
                Assert.Equal(1002, engine.Find(Record(0, 5, changed: 20)));
                // Seed 11 matches no enrolled template, so Find answers null rather than the
                // nearest employee.
                Assert.Null(engine.Find(Record(0, 11)));

                engine.RemoveIdentificationInfo(1002);
                // Once 1002 is removed, even an unaltered copy of its template finds nobody.
                Assert.Null(engine.Find(Record(0, 5)));
            }
        }

        [Fact]
        public void CompareHoldsToTheNormalLevelWhereFindAllowsBelowNormal()
        {
            using (var engine = Create("VirdiFingerprintSearchEngineUNION400"))
            {
                // 100 of 400 bytes differ: matched at BelowNormal (70%) by Find, not at Normal (80%) by Compare.
                var enrolled = Record(1, 3);
                var capture = Record(0, 3, changed: 100);
                engine.AddIdentificationInfo(enrolled, 7);
                Assert.Equal(7, engine.Find(capture));
                // Compare is given 100 inverted bytes, which is 25%, and refuses; 40 inverted
                // bytes, which is 10%, pass on the next line.
                Assert.False(engine.Compare(enrolled, capture));
                Assert.True(engine.Compare(enrolled, Record(0, 3, changed: 40)));
            }
        }
    }
}
