/*
 * Wraps Unity's JsonUtility to turn objects into JSON strings and back.
 */
using UnityEngine;
using LitJson;

public class JsonHelper
{
    public static string Encode(object o)
    {
        return JsonUtility.ToJson(o);
    }

    public static T Decode<T>(string json) where T : class
    {
        return JsonUtility.FromJson<T>(json);
    }
}
