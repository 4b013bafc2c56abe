/*
 * Decodes JSON text into a typed object and encodes objects back to JSON. Decoding runs in two
 * stages: JsonParser builds a generic value, then JsonMappers converts it to T. Encoding walks the
 * value through JsonMappers into a JsonBuilder.
 */
using System;


namespace Tiny
{
    public static class Json
    {
        public const string Version = "1.0";

        // Public methods
        public static T Decode<T> (string json)
        {
            // Null or empty input, or a null parse result, returns default(T) without reaching the
            // mapper.
            if (string.IsNullOrEmpty(json))
                return default(T);

            object data = JsonParser.ParseValue(json);
            if (null == data)
                return default(T);

            return JsonMappers.DecodeJsonObject<T>(data);
        }

        public static string Encode (object value, bool pretty = false)
        {
            JsonBuilder sb = new JsonBuilder(pretty);
            JsonMappers.EncodeValue(value, sb);
            return sb.ToString();
        }
    }
}
