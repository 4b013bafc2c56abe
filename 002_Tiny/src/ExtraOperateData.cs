/*
 * Records one meld for a seat: its tile, its operation type, the tiles it shows, the tiles it
 * takes from the hand, and the scene objects drawn for it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家的吃碰杠数据
/// 用来存储玩家的吃碰杠操作对应的牌的详细参数数据
/// </summary>
public class ExtraOperateData
{
    public int cardValue;//吃碰杠操作的牌值


    public int cardOperateValue;    // 0:吃 1：碰 2：暗杠 3：明杠

    /// <summary>
    /// CheckHu.IsMenQing treats a meld whose gangType is 1 as breaking a closed hand.
    /// </summary>
    public int gangType;

    public List<int> cardsValueTable = new List<int>();
    public List<int> handCardsToDeleteTable = new List<int>();
    public List<GameObject> cardsObject = new List<GameObject>();
    public SeatType operateSeat;


    public ExtraOperateData()
    {
        cardsValueTable = new List<int>();
        cardsObject = new List<GameObject>();
        handCardsToDeleteTable = new List<int>();
    }

    /// <summary>
    /// 传入 碰杠牌数据
    /// 1.碰 2.暗杠 3.明杠
    /// </summary>
    /// <param name="_cardValue">杠碰牌的值</param>
    /// <param name="cardOperateType">杠碰类型</param>
    /// <param name="isHandCardsToDeleteTableAddOne">执行抢杠时 明杠也要加一张牌到handCardsToDeleteTable中 </param>
    public ExtraOperateData(int _cardValue, int cardOperateType, bool isHandCardsToDeleteTableAddOne = false)
    {
        cardsValueTable = new List<int>();
        cardsObject = new List<GameObject>();
        handCardsToDeleteTable = new List<int>();
        cardValue = _cardValue;
        cardOperateValue = cardOperateType;
        // Type 2 shows three copies and takes two from the hand. Type 3 shows four and takes
        // three, or four when the flag is set. Any other type leaves both tables empty.
        if (cardOperateType == 2)//2.暗杠
        {
            cardsValueTable.Add(cardValue);
            cardsValueTable.Add(cardValue);
            cardsValueTable.Add(cardValue);
            handCardsToDeleteTable.Add(cardValue);
            handCardsToDeleteTable.Add(cardValue);
        }
        else if (cardOperateType == 3)//3.明杠
        {
            cardsValueTable.Add(cardValue);
            cardsValueTable.Add(cardValue);
            cardsValueTable.Add(cardValue);
            cardsValueTable.Add(cardValue);
            handCardsToDeleteTable.Add(cardValue);
            handCardsToDeleteTable.Add(cardValue);
            handCardsToDeleteTable.Add(cardValue);
            if (isHandCardsToDeleteTableAddOne)
            {
                handCardsToDeleteTable.Add(cardValue);
            }
        }
    }
}
