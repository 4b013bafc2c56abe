/*
 * Static helpers for clearing object lists, splitting integers into digits, rotating server seats
 * so the local player is seat 0, finding a seat by uid, naming win types, converting Unix seconds
 * to local time and capturing screenshots. Only the seat lookup needs a loaded room, which it
 * reads through RoomGameController.instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Tools
{
    private static Int32 PlayerCount = 4;

    /// <summary>
    /// Unity defers Destroy to the end of the frame, so the objects briefly outlive the emptied
    /// list.
    /// </summary>
    public static void DestroyAndClearList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            GameObject.Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Destroys each card's GameObject and its Card component, then empties the list.
    /// </summary>
    public static void DestroyAndClearList(List<Card> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            GameObject.Destroy(list[i].gameObject);
            GameObject.Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Returns the decimal digits of the absolute value, most significant first: 305 gives
    /// remainders 5, 0, 3, reversed to [3, 0, 5]. The do-while adds a digit before testing, so 0
    /// gives [0].
    /// </summary>
    public static List<Int32> IntToInts(Int32 num)
    {
        num = Mathf.Abs(num);
        List<Int32> list = new List<Int32>();
        Int32 quotient = 0;
        do
        {
            quotient = num / 10;
            list.Add(num - quotient * 10);
            num = quotient;
        } while (quotient > 0);
        list.Reverse();

        return list;
    }

    /// <summary>
    /// Adding PlayerCount keeps the sum non-negative before the modulo: server seat 1 with own seat
    /// 3 gives (1 + 4 - 3) % 4 = 2, and the own seat always maps to 0.
    /// </summary>
    public static int ConvertServerSeatToClientSeat(int serverSeatId, int mySeatInServerId)
    {
        return (serverSeatId + PlayerCount - mySeatInServerId) % PlayerCount;
    }

    /// <summary>
    /// Indexing by i stays valid because Destroy is deferred, so childCount and child order do not
    /// change during the loop.
    /// </summary>
    public static void RemoveAndDestroyAllChildren(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 获取和牌名称
    /// </summary>
    /// <param name="cardTypeValue">0：不和牌，1：平胡，2：对对胡，3：清一色，4：带幺九，5：七对，6：清对，7：将对，8：龙七对，9：清七对，10：清带幺九，11：清将对，12：清龙七对，13：金钩钩，14：清金钩钩, 15:十八罗汉， 16：清十八罗汉</param>
    /// <returns></returns>
    public static string CardTypeName(int cardTypeValue)
    {
        string result = null;

        // Values with no named case fall to the default and show as 平胡, while CardType_InValid
        // gives an empty string.
        switch ((CardType)cardTypeValue)
        {
            case CardType.CardType_InValid:
                result = "";
                break;
            case CardType.CardType_Normal:
                result = "平胡";
                break;
            case CardType.CardType_Double:
                result = "对对胡";
                break;
            case CardType.CardType_SingleColor:
                result = "清一色";
                break;
            case CardType.CardType_OneNine:
                result = "带幺九";
                break;
            case CardType.CardType_Seven:
                result = "七对";
                break;
            case CardType.CardType_DoubleSingleColor:
                result = "清对";
                break;
            case CardType.CardType_DoubleTwoFiveEight:
                result = "将对";
                break;
            case CardType.CardType_SevenDragon:
                result = "龙七对";
                break;
            case CardType.CardType_SevenSingleColor:
                result = "清七对";
                break;
            case CardType.CardType_OneNineSingleColor:
                result = "清带幺九";
                break;
            case CardType.CardType_TwoFiveEightSingleColor:
                result = "清将对";
                break;
            case CardType.CardType_SevenDragonSingleColor:
                result = "清龙七对";
                break;
            case CardType.CardType_SingleCard:
                result = "金钩钩";
                break;
            case CardType.CardType_SingleCardSingleColor:
                result = "清金钩钩";
                break;
            case CardType.CardType_Eighteen:
                result = "十八罗汉";
                break;
            case CardType.CardType_EighteenSingleColor:
                result = "清十八罗汉";
                break;
            case CardType.CardType_MenQing:
                result = "门清";
                break;
            case CardType.CardType_ZhongZhang:
                result = "中张";
                break;
            default:
                result = "平胡";
                break;
        }
        return result;
    }

    /// <summary>
    /// Scans the players array, whose index is the server seat, for the uid; returns -1 when none
    /// matches.
    /// </summary>
    public static int GetSeatIdByUid(int uid)
    {
        for (int seatInServerId = 0; seatInServerId < RoomGameController.instance.roomController.players.Length; seatInServerId++)
        {
            if (RoomGameController.instance.roomController.players[seatInServerId].gameData.Uid == uid)
            {
                return seatInServerId;
            }
        }

        return -1;
    }

    /// <summary>
    /// The epoch is moved to local time before the seconds are added, so the result is local time;
    /// timeStamp 0 gives the epoch itself in local time.
    /// </summary>
    public static DateTime GetTime(long timeStamp)
    {
        DateTime dt = new DateTime(1970, 1, 1);
        dt = TimeZone.CurrentTimeZone.ToLocalTime(dt);
        dt = dt.AddSeconds(timeStamp);
        return dt;
    }
    //屏幕截缓图
    public static string CaptureScreenPng(string fileName)
    {
        // The capture happens at the end of the frame, so the file may not exist yet when the path
        // is returned.
        Application.CaptureScreenshot(fileName);
        return (Application.persistentDataPath + "/" + fileName);
    }
}
