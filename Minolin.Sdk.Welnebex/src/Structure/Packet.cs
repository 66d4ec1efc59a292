using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Minolin.Sdk.Welnebex.Structure
{
    /// <summary>
    /// بسته ارسالی و دریافتی روی وب سوکت
    /// <para>One message on the WebSocket: serialized to JSON, encrypted by TripleDESCrypto and
    /// sent as a text frame. Command holds WelnebexCMD bits; an answer repeats the command of its
    /// request. The terminal names its Serial in the first packet it sends.</para>
    /// </summary>
    public class Packet
    {
        public int Command { get; set; }
        public string Serial { get; set; }
        public JToken Data { get; set; }

        internal static JsonSerializer Serializer { get; } = JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = { new IPWelnebexConverter() }
        });
    }

    /// <summary>
    /// آدرس ای پی به صورت متن "a.b.c.d"
    /// </summary>
    public class IPWelnebexConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(IPWelnebex);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var text = reader.Value as string;
            return string.IsNullOrEmpty(text) ? null : new IPWelnebex(text);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value?.ToString());
        }
    }
}
