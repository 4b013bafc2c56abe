using LitJson;

namespace Tiny
{
    internal static class JsonParser
    {
        // Parsing is LitJson's; the result is its JsonData tree.
        public static object ParseValue(string json)
        {
            return JsonMapper.ToObject(json);
        }
    }
}
