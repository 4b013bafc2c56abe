/// <summary>
/// Holds one row for HuPaiTipPanel.RefreshItems: cardValue selects the tile sprite, and fan and num
/// fill the texts.
/// </summary>
public class HuPaiTipItemData
{
    public int cardValue;
    public int fan;
    public int num;
}
