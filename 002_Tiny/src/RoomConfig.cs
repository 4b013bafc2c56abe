/*
 * Holds the settings and live state of one table as properties over private fields. Most setters
 * only store the value. The setters of RemainCards, TouZi2Num, TableType, TableId and CurrentRound
 * then invoke their Action field, so subscribers hear of each change. OtherInfo takes a JSON
 * string and fills a set of rule fields from it in one assignment. Starting values come from the
 * field initializers at the end of the class.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class RoomConfig {
    public bool IsQuickStart
    {
        get
        {
            return isQuickStart;
        }

        set
        {
            isQuickStart = value;
        }
    }

    public int BankSeat
    {
        get
        {
            return bankSeat;
        }

        set
        {
            bankSeat = value;
        }
    }

    public int OutTime
    {
        get
        {
            return outTime;
        }

        set
        {
            outTime = value;
        }
    }

    public int ObTime
    {
        get
        {
            return obTime;
        }

        set
        {
            obTime = value;
        }
    }

    public int OpTime
    {
        get
        {
            return opTime;
        }

        set
        {
            opTime = value;
        }
    }

    public bool IsBaoXiang
    {
        get
        {
            return isBaoXiang;
        }

        set
        {
            isBaoXiang = value;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }

        set
        {
            isPlaying = value;
        }
    }

    public int RemainCards
    {
        get
        {
            return remainCards;
        }

        set
        {
            remainCards = value;
            // The callback runs after the field is stored, so a handler that reads RemainCards
            // sees the new value. It runs on every assignment, even when the value is unchanged,
            // and is skipped while no handler is attached.
            if (roomRemainChanged != null)
            {
                roomRemainChanged();
            }
        }

    }

    /// <summary>
    /// Only the second die's count has a callback. TouZi1Num and both dice seat numbers are plain.
    /// </summary>
    public int TouZi2Num
    {
        get
        {
            return touZi2Num;
        }

        set
        {
            touZi2Num = value;
            if (roomTouZiNumChanged != null)
            {
                roomTouZiNumChanged();
            }
        }

    }

    public bool IsHuang3Zhang
    {
        get
        {
            return isHuang3Zhang;
        }

        set
        {
            isHuang3Zhang = value;
        }
    }

    public int SelfInServerSeatId
    {
        get
        {
            return selfInServerSeatId;
        }

        set
        {
            selfInServerSeatId = value;
        }
    }

    public int ReadyNeedMoney
    {
        get
        {
            return readyNeedMoney;
        }

        set
        {
            readyNeedMoney = value;
        }
    }
    public int TableType
    {
        get
        {
            return tableType;
        }

        set
        {
            tableType = value;
            if (tableTypeChanged != null)
            {
                tableTypeChanged();
            }
        }
    }


    public int ReadyTime
    {
        get
        {
            return readyTime;
        }

        set
        {
            readyTime = value;
        }
    }

    public int HuanTime
    {
        get
        {
            return huanTime;
        }

        set
        {
            huanTime = value;
        }
    }

    public int DingQueTime
    {
        get
        {
            return dingQueTime;
        }

        set
        {
            dingQueTime = value;
        }
    }

    public string OtherInfo
    {
        get
        {
            return otherInfo;
        }

        set
        {
            otherInfo = value;
            // A null or empty string is stored as is, and the rule fields keep their earlier
            // values.
            if (string.IsNullOrEmpty(otherInfo))
            {
                return;
            }
            else
            {
                // Each key is read only when it is present and non-null, and absent keys leave
                // their field as it was. For {"Rid":123456,"LeftTime":600}, rid becomes 123456 and
                // RemainTime becomes 600, and nothing else changes.
                Hashtable data = JsonMapper.ToObject<Hashtable>(otherInfo);

                // Values go through ToString and then Int32.Parse or bool.Parse, which throw on
                // text they cannot read. Fields set before the failing key keep their new values,
                // and otherInfo already holds the whole string.
                if (data["GameType"] != null)
                {
                    gametype = Int32.Parse(data["GameType"].ToString());
                }
                if (data["IsChangeCard"] != null)
                {

                    // bool.Parse accepts "True" or "false" in any letter case, with surrounding
                    // spaces. Anything else throws.
                    isChangeCard = bool.Parse(data["IsChangeCard"].ToString());
                }
                if (data["IsForwardCall"] != null)
                {

                    isForwardCall = bool.Parse(data["IsForwardCall"].ToString());
                }
                if (data["IsOneNine"] != null)
                {

                    isOneNine = bool.Parse(data["IsOneNine"].ToString());
                }
                if (data["IsSkyEarth"] != null)
                {

                    isSkyEarth = bool.Parse(data["IsSkyEarth"].ToString());
                }
                if (data["IsMenQing"] != null)
                {

                    isMenQing = bool.Parse(data["IsMenQing"].ToString());
                }
                if (data["IsJiangDui"] != null)
                {

                    isJiangDui = bool.Parse(data["IsJiangDui"].ToString());
                }

                if (data["IsZhongZhang"] != null)
                {

                    isZhongZhang = bool.Parse(data["IsZhongZhang"].ToString());
                }
                // MaxMulti, Rid and WheelMax become ints. A value such as "8" parses, while "8.5"
                // or "abc" throws FormatException.
                if (data["MaxMulti"] != null)
                {
                    maxMulti = Int32.Parse(data["MaxMulti"].ToString());
                }

                if (data["Rid"] != null)
                {
                    rid = Int32.Parse(data["Rid"].ToString());
                }

                if (data["WheelMax"] != null)
                {
                    wheelMax = Int32.Parse(data["WheelMax"].ToString());
                }

                // Uid, LeftTime, BuyHorseTime and TouchCardType are written through property
                // setters rather than fields. None of those setters fires a callback, so the
                // effect is the same.
                if (data["Uid"] != null)
                {
                    MasterId = Int32.Parse(data["Uid"].ToString());
                }
                if (data["LeftTime"] != null)
                {
                    RemainTime = Int32.Parse(data["LeftTime"].ToString());
                }

                if (data["BuyHorseTime"] != null)
                {
                    RemianTimeOfMaiMa = Int32.Parse(data["BuyHorseTime"].ToString());
                }

                if (data["TouchCardType"] != null)
                {
                    TouchCardType = Int32.Parse(data["TouchCardType"].ToString());
                }

            }


        }
    }

    public int TaiFei
    {
        get
        {
            return taiFei;
        }

        set
        {
            taiFei = value;
        }
    }

    public int DiZhu
    {
        get
        {
            return diZhu;
        }

        set
        {
            diZhu = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }

        set
        {
            level = value;
        }
    }

    public int TableId
    {
        get
        {
            return tableId;
        }

        set
        {
            tableId = value;
            if (tableIdChanged != null)
            {
                tableIdChanged();
            }
           
        }
    }

    public int TouZi1SeatNum
    {
        get
        {
            return touZi1SeatNum;
        }

        set
        {
            touZi1SeatNum = value;
        }
    }

    public int TouZi2SeatNum
    {
        get
        {
            return touZi2SeatNum;
        }

        set
        {
            touZi2SeatNum = value;
        }
    }

    public int TouZi1Num
    {
        get
        {
            return touZi1Num;
        }

        set
        {
            touZi1Num = value;
        }
    }

    public int TableState
    {
        get
        {
            return tableState;
        }

        set
        {
            tableState = value;
        }
    }

    /// <summary>
    /// These are public delegate fields. += adds a handler next to the earlier ones, = replaces all
    /// of them, and null switches the call off.
    /// </summary>
    public Action tableIdChanged;
    public Action tableTypeChanged;

    /// <summary>
    /// Unlike TableType, this setter has no callback, and OtherInfo writes the gametype field
    /// directly.
    /// </summary>
    public int Gametype
    {
        get
        {
            return gametype;
        }

        set
        {
            gametype = value;
        }
    }

    public bool IsChangeCard
    {
        get
        {
            return isChangeCard;
        }

        set
        {
            isChangeCard = value;
        }
    }

    public bool IsForwardCall
    {
        get
        {
            return isForwardCall;
        }

        set
        {
            isForwardCall = value;
        }
    }

    public bool IsOneNine
    {
        get
        {
            return isOneNine;
        }

        set
        {
            isOneNine = value;
        }
    }

    public bool IsSkyEarth
    {
        get
        {
            return isSkyEarth;
        }

        set
        {
            isSkyEarth = value;
        }
    }

    public bool IsJiangDui
    {
        get
        {
            return isJiangDui;
        }

        set
        {
            isJiangDui = value;
        }
    }

    public bool IsMenQing
    {
        get
        {
            return isMenQing;
        }

        set
        {
            isMenQing = value;
        }
    }

    public bool IsZhongZhang
    {
        get
        {
            return isZhongZhang;
        }

        set
        {
            isZhongZhang = value;
        }
    }

    public int MaxMulti
    {
        get
        {
            return maxMulti;
        }

        set
        {
            maxMulti = value;
        }
    }

    public int Rid
    {
        get
        {
            return rid;
        }

        set
        {
            rid = value;
        }
    }

    public int WheelMax
    {
        get
        {
            return wheelMax;
        }

        set
        {
            wheelMax = value;
        }
    }

    public int CurrentRound
    {
        get
        {
            return currentRound;
        }

        set
        {
            currentRound = value;
            if (currentCountChanged != null)
            {
                currentCountChanged();
            }
        }
    }

    public int MasterId
    {
        get
        {
            return masterId;
        }

        set
        {
            masterId = value;
        }
    }

    public int RemainTime
    {
        get
        {
            return remainTime;
        }

        set
        {
            remainTime = value;
        }
    }

    public int RemianTimeOfMaiMa
    {
        get
        {
            return remianTimeOfMaiMa;
        }

        set
        {
            remianTimeOfMaiMa = value;
        }
    }

	//断线oid专用属性
	public int ReconnectCurrentBetSeatId
	{
		get
		{
			return reconnectCurrentBetSeatId;
		}
		
		set
		{
			reconnectCurrentBetSeatId = value;
		}
	}

    public int TouchCardType
    {
        get
        {
            return touchCardType;
        }

        set
        {
            touchCardType = value;
        }
    }

    /// <summary>
    /// These are fired only by the RemainCards, TouZi2Num and CurrentRound setters. An OtherInfo
    /// assignment never triggers them or the two table callbacks.
    /// </summary>
    public Action roomRemainChanged;
    public Action roomTouZiNumChanged;

    public Action currentCountChanged;
    int taiFei;
    int diZhu;
    int level;
    /// <summary>
    /// isQuickStart and isHuang3Zhang are set to false explicitly, the same default every other
    /// bool field gets.
    /// </summary>
    bool isQuickStart = false;
    int bankSeat;
    int touZi1SeatNum = 0;
    /// <summary>
    /// The two dice seat numbers start at 0 and 1 rather than both at 0.
    /// </summary>
    int touZi2SeatNum = 1;
    int touZi1Num;
    int touZi2Num;
    int outTime;
    int huanTime;
    int dingQueTime;
    int obTime;
    int opTime;
    int readyTime;
    bool isBaoXiang;
    bool isHuang3Zhang = false;
    int readyNeedMoney;
    bool isPlaying;
    int tableType;
    int remainCards;
    int selfInServerSeatId;
    /// <summary>
    /// Keeps the last raw string given to OtherInfo, whether or not it parsed, and the getter
    /// returns it unchanged.
    /// </summary>
    string otherInfo;
    int tableId;
    int gametype;
    bool isChangeCard;
    bool isForwardCall;
    bool isOneNine;
    bool isSkyEarth;
    bool isMenQing;
    bool isZhongZhang;
    bool isJiangDui;
    int maxMulti; //最高倍数
    int rid; //房间id
    int wheelMax;
    int masterId;
    int currentRound;
    int touchCardType;
    int tableState;


	/// <summary>
	/// Starts at -1 rather than 0 until a value is assigned.
	/// </summary>
	int reconnectCurrentBetSeatId=-1;

    /// <summary>
    /// RemainTime starts at 1800 and RemianTimeOfMaiMa at 0. They change when OtherInfo supplies
    /// LeftTime or BuyHorseTime, or when their setters are called.
    /// </summary>
    int remainTime = 1800;
    int remianTimeOfMaiMa = 0;

}
