// Stands in for the Unity engine: JsonUtility with the engine's rules: only fields (public or [SerializeField], not
// [NonSerialized]), never properties; nested [Serializable] classes and structs, arrays and List<T>; no dictionaries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, obj.GetType(), 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            // Malformed text throws JsonException from System.Text.Json here, where Unity's
            // FromJson throws ArgumentException.
            using (JsonDocument doc = JsonDocument.Parse(json))
                return (T)ReadObject(doc.RootElement, typeof(T));
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serializable(f.FieldType))
                        yield return f;
        }

        static Type ElementType(Type t) => t.IsArray ? t.GetElementType()
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            Type e = ElementType(t);
            if (e != null) return (!t.IsArray || t.GetArrayRank() == 1) && ElementType(e) == null && Serializable(e);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t);
        }

        // A null object is written with its default values, as the engine does (nested at most 10 deep).
        static void WriteObject(StringBuilder sb, object obj, Type type, int depth)
        {
            sb.Append('{');
            if (depth > 10)
            {
                sb.Append('}');
                return;
            }
            obj = obj ?? Activator.CreateInstance(type, true);
            bool first = true;
            foreach (FieldInfo f in Fields(type))
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.GetValue(obj), f.FieldType, depth);
            }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object v, Type type, int depth)
        {
            if (type == typeof(string)) WriteString(sb, (string)v ?? "");
            else if (type == typeof(bool)) sb.Append((bool)v ? "true" : "false");
            else if (type.IsEnum) sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture));
            else if (type == typeof(float)) sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture));
            else if (type == typeof(double)) sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture));
            else if (type == typeof(char)) sb.Append((int)(char)v);
            else if (type.IsPrimitive) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            else if (ElementType(type) is Type e)
            {
                sb.Append('[');
                bool first = true;
                if (v != null)
                    foreach (object item in (IEnumerable)v)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        WriteValue(sb, item, e, depth);
                    }
                sb.Append(']');
            }
            else WriteObject(sb, v, type, depth + 1);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        static object ReadObject(JsonElement el, Type type)
        {
            object obj = type == typeof(string) ? "" : Activator.CreateInstance(type, true);
            if (el.ValueKind != JsonValueKind.Object) return obj;
            foreach (FieldInfo f in Fields(type))
                if (el.TryGetProperty(f.Name, out JsonElement v))
                {
                    object value = ReadValue(v, f.FieldType, f.GetValue(obj));
                    f.SetValue(obj, value);
                }
            return obj;
        }

        // A value of the wrong kind leaves the field as it was.
        static object ReadValue(JsonElement v, Type type, object current)
        {
            try
            {
                if (type == typeof(string))
                    return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? current : v.GetRawText();
                if (type == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False ? v.GetBoolean() : current;
                if (type.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(type, v.GetInt64()) : current;
                if (type.IsPrimitive)
                {
                    if (v.ValueKind == JsonValueKind.Number) return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
                    if (v.ValueKind == JsonValueKind.String && double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                        return Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
                    return current;
                }
                if (ElementType(type) is Type e)
                {
                    if (v.ValueKind != JsonValueKind.Array) return current;
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                    foreach (JsonElement item in v.EnumerateArray()) list.Add(ReadValue(item, e, e.IsValueType ? Activator.CreateInstance(e) : null));
                    if (!type.IsArray) return list;
                    Array arr = Array.CreateInstance(e, list.Count);
                    list.CopyTo(arr, 0);
                    return arr;
                }
                return v.ValueKind == JsonValueKind.Object ? ReadObject(v, type) : current;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException) { return current; }
        }
    }
}
