/*
 * Gathers LitJson writer output in a StringBuilder: JsonMappers.EncodeValue writes through writer,
 * and ToString returns the JSON text written so far.
 */
using System.Text;
using LitJson;

namespace Tiny
{
    internal class JsonBuilder
    {
        private readonly StringBuilder sb = new StringBuilder();
        internal readonly JsonWriter writer;

        public JsonBuilder(bool pretty)
        {
            writer = new JsonWriter(sb);
            writer.PrettyPrint = pretty;
        }

        public override string ToString()
        {
            return sb.ToString();
        }
    }
}
