using UnityEngine;

/// <summary>
/// 手牌坐标类
/// </summary>
public class CardCoord
{
    /// <summary>
    /// Holds no fields yet.
    /// </summary>
    public CardCoord()
    {
       
    }
}
