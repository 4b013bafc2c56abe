
/// <summary>
/// An event sent by an EventDispatcher: its type and the data it carries (the sender for loads).
/// </summary>
public class UEvent
{
    public static string LOAD_COMPLETE = "loadComplete";
    public static string LOAD_ERROR = "loadError";

    public string type;
    public object data;

    public UEvent(string _type, object _data = null)
    {
        type = _type;
        data = _data;
    }
}
