/// <summary>
/// Holds the layer name "Orth" in a static field that callers read.
/// </summary>
public class LayerName
{
    public static string Orth = "Orth";
}
