/*
 * Builds, positions and consumes the wall of face-down tiles. ResetToBegin binds the room config,
 * destroys any old tiles (or allocates the 108 slots on the first call) and lowers the wall
 * anchors; it must run before InitPlayerPaiQiang, which needs both the slots and the config.
 * Filling seats 4, 3, 2 and 1 in that order gives slots 0–27, 28–53, 54–81 and 82–107, two stacked
 * tiles per column. The dice then move beginIndex to the drawing start, and RemoveCardFromBegin
 * destroys tiles forward from there, wrapping at the end.
 */
using UnityEngine;

public class PaiQiangController {
	/// <summary>
	/// One slot per wall position (108 in all); a null slot means that tile is gone.
	/// </summary>
	public GameObject[] paiQiangObjectList;
	private GameObject prefab;
    RoomConfig roomConfig;
    /// <summary>
    /// Used as the fill cursor while the wall is built, then as the draw cursor once the dice set
    /// it.
    /// </summary>
    private int beginIndex=0;
	// Use this for initialization
	public PaiQiangController () {
		prefab = Resources.Load ("Model/majiang/mj_000", typeof(GameObject)) as GameObject;
        beginIndex = 0 ;
    }
    public void ResetToBegin()
    {
        beginIndex = 0;
        // The config is bound once; the dice-change callback is assigned rather than added, so it
        // replaces any earlier handler.
        if (null == roomConfig)
        {
            roomConfig = RoomController.roomConfig;
            roomConfig.roomTouZiNumChanged = ResetBankSeatTouZiNum;
        }
        if (null != paiQiangObjectList)
        {
           
            for (int i = 0; i < paiQiangObjectList.Length; i++)
            {
                if (null != paiQiangObjectList[i])
                {
                    GameObject.Destroy(paiQiangObjectList[i]);
                    paiQiangObjectList[i] = null;
                }
            }
        }
        else
        {
            paiQiangObjectList = new GameObject[108];
        }
        // Wall anchors are set to (0, 0, 0.64) here and moved to (0, 2, 2.5) by SetPosOnTable.
        for (int i = 0; i < RoomGameController.instance.paiQiangCardTransformSeats.Length; i++)
        {//将牌墙的移到地下  在想办法上移
            if(null!=RoomGameController.instance.paiQiangCardTransformSeats[i])
            RoomGameController.instance.paiQiangCardTransformSeats[i].localPosition = new Vector3(0f, 0f, 0.64f);
        }
    }

    /// <summary>
    /// 初始化牌墙
    /// </summary>
    private void InitPlayerPaiQiang(SeatType seat)
    {
        // Seats 1 and 3 take 13 columns centred on the anchor (x from −6 to +6 card widths); seats
        // 2 and 4 take 14 columns (x from −6.5 to +6.5). Each column stores its top tile and then
        // the tile one thickness below in consecutive slots.
        if (seat == SeatType.Seat_1 || seat == SeatType.Seat_3)
        {
            for (int i = 0; i < 13; i++)
            {
                float j = -CardManager.CARD_WIDTH * 6f + i * CardManager.CARD_WIDTH;
                GameObject gameObject = Object.Instantiate<GameObject>(prefab, RoomGameController.instance.paiQiangCardTransformSeats[(int)seat]);
                gameObject.transform.localPosition = new Vector3(j, 0f, 0f);
                gameObject.transform.localRotation = Quaternion.identity;
                paiQiangObjectList[beginIndex++] = gameObject;
                gameObject = Object.Instantiate<GameObject>(prefab, RoomGameController.instance.paiQiangCardTransformSeats[(int)seat]);
                gameObject.transform.localPosition = new Vector3(j, -CardManager.CARD_THICK, 0f);
                gameObject.transform.localRotation = Quaternion.identity;
                paiQiangObjectList[beginIndex++] = gameObject;
            }
        }
        else
        {
            for (int i = 0; i < 14; i++)
            {
                float j = -CardManager.CARD_WIDTH * 6.5f + i * CardManager.CARD_WIDTH;
                GameObject gameObject = Object.Instantiate<GameObject>(prefab, RoomGameController.instance.paiQiangCardTransformSeats[(int)seat]);
                gameObject.transform.localPosition = new Vector3(j, 0f, 0f);
                gameObject.transform.localRotation = Quaternion.identity;
                paiQiangObjectList[beginIndex++] = gameObject;
                gameObject = Object.Instantiate<GameObject>(prefab, RoomGameController.instance.paiQiangCardTransformSeats[(int)seat]);
                gameObject.transform.localPosition = new Vector3(j, -CardManager.CARD_THICK, 0f);
                gameObject.transform.localRotation = Quaternion.identity;
                paiQiangObjectList[beginIndex++] = gameObject;
            }
        }
       
    }
    public void SetPosOnTable()
    {
        for (int i = 0; i < RoomGameController.instance.paiQiangCardTransformSeats.Length; i++)
        {
            if (null != RoomGameController.instance.paiQiangCardTransformSeats[i])
                RoomGameController.instance.paiQiangCardTransformSeats[i].localPosition = new Vector3(0f, 2f, 2.5f);
        }
        
    }

    public void InitPlayerPaiQiang()
    {
        // This order fixes the slot ranges that ResetBankSeatTouZiNum counts on.
        InitPlayerPaiQiang(SeatType.Seat_4);
        InitPlayerPaiQiang(SeatType.Seat_3);
        InitPlayerPaiQiang(SeatType.Seat_2);
        InitPlayerPaiQiang(SeatType.Seat_1);
        // Run after filling so beginIndex moves from 108 to the dice-chosen start.
        ResetBankSeatTouZiNum();
    }

    public void ResetBankSeatTouZiNum()
    {
        // Each base is the first slot of the seat chosen by the first die, and the second die
        // skips that many two-tile columns. Example: Seat_2 with TouZi2SeatNum 3 gives 28+26+3×2 =
        // 60. Any other seat value leaves beginIndex unchanged.
        SeatType targetseat = (SeatType)Tools.ConvertServerSeatToClientSeat(roomConfig.TouZi1SeatNum, roomConfig.SelfInServerSeatId);
        switch (targetseat)
        {
            case SeatType.Seat_1:
                beginIndex = 28+26+28 + roomConfig.TouZi2SeatNum*2;
                break;
            case SeatType.Seat_2:
                beginIndex = 28+26 + roomConfig.TouZi2SeatNum*2;
                break;
            case SeatType.Seat_3:
                beginIndex = 28 + roomConfig.TouZi2SeatNum*2;
                break;
            case SeatType.Seat_4:
                beginIndex = roomConfig.TouZi2SeatNum*2;
                break;
        }
       
    }

    //删除牌 统一改个删除接口 所有删除都紧调这个 不要直接删除对象
    public void RemoveCardFromBegin(int cardsNum = 1)
    {
        //beginIndex:牌墙的数量
        if (null == paiQiangObjectList)
        {
            return;
        }
        // Each removal takes the next slot and wraps once past the end, so beginIndex 107 removes
        // slot 107 and then slot 0. A slot already null still uses up one step.
        for (int i = 0; i < cardsNum; i++)
        {
            int index = beginIndex++;
            if (index > paiQiangObjectList.Length - 1)
            {
                index -= paiQiangObjectList.Length;
            }
            if (null != paiQiangObjectList[index])
            {
                GameObject.Destroy(paiQiangObjectList[index]);
                paiQiangObjectList[index] = null;
            }
        }
    }
}
