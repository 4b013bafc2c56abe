using LitJson;

namespace Tiny
{
    internal static class JsonMappers
    {
        // data is the JsonData that JsonParser.ParseValue gave; LitJson maps it onto T.
        public static T DecodeJsonObject<T>(object data)
        {
            return JsonMapper.ToObject<T>(((JsonData)data).ToJson());
        }

        public static void EncodeValue(object value, JsonBuilder builder)
        {
            JsonMapper.ToJson(value, builder.writer);
        }
    }
}
