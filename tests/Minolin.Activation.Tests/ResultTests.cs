/*
 * Serializes Result.Ok with DataContractSerializer and expects its XML to carry the member name
 * Success. It then swaps that text for Succeed and for Ok and reads each copy back.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Minolin.Client.Definition;
using Xunit;

namespace Minolin.Activation.Tests
{
    public class ResultTests
    {
        /// <summary>
        /// The activation services answer success as Success, Succeed or Ok; clients test it as 0.
        /// </summary>
        [Fact]
        public void EverySuccessNameReadsAsSuccess()
        {
            var serializer = new DataContractSerializer(typeof(Result));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, Result.Ok);
            var xml = Encoding.UTF8.GetString(stream.ToArray());
            Assert.Contains(">Success<", xml);
            foreach (var name in new[] { "Succeed", "Ok" })
            {
                var read = serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(xml.Replace(">Success<", ">" + name + "<"))));
                // The byte cast compares the underlying value, so every spelling must read back as
                // the enum member whose value is 0.
                Assert.Equal(0, (byte)(Result)read);
            }
        }
    }
}
