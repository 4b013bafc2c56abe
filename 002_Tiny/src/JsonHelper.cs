using UnityEngine;
using LitJson;

/// <summary>
/// Uses Unity's JsonUtility, so T needs to be a serializable class, and only its public fields are
/// read and written.
/// </summary>
public class JsonHelper
{
    public static string Encode(object o)
    {
        string result = string.Empty;
        result = JsonUtility.ToJson(o);
        return result;
    }

    public static T Decode<T>(string json) where T : class
    {
        T result = default(T);
        result = JsonUtility.FromJson<T>(json);
        return result;
    }
}
