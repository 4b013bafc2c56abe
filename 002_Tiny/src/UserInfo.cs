/// <summary>
/// Declares the request (C2S) and response (S2C) shapes exchanged with the server, plus a GameTime
/// helper for frame times in milliseconds. The data classes hold only public fields and are marked
/// [Serializable]. Under name-based JSON mapping, each field name is its key, so spelling and
/// casing matter. GameTime keeps static values that its Update methods overwrite and that other
/// code reads afterwards.
/// </summary>
[System.Serializable]
public class C2SBuyGems
{
    public int uid;
    public string token;
    public int pid;
    public int number;
    /// <summary>
    /// rc4 is a bool here and in C2SGetAccountInfo but an int in C2SGetRecordList, so each class
    /// writes it in its own type.
    /// </summary>
    public bool rc4;
}
[System.Serializable]
public class C2SCreateAccount
{
    public string type;
    public string account;
    public string password;
    public string captcha;
    public int pv;
    public string unionid;
    public string imei;
    public string imsi;
    public string mac;
    public string pmodel;
    public string did;
}
[System.Serializable]
public class C2SCreateRoom
{
    public int uid;
    public string unionid;
    public string token;
    public int tableType;
    /// <summary>
    /// The rule flags are ints here, while RoomConfig keeps the same rules as bools, so copying
    /// between them needs a conversion.
    /// </summary>
    public int isChangeCard;
    public int isForwardCall;
    public int isOneNine;
    public int isSkyEarth;
    /// <summary>
    /// MaxMulti and WheelMax keep capital letters while the other fields are camelCase. Under
    /// name-based mapping, the keys go out exactly as spelled.
    /// </summary>
    public int MaxMulti;
    public int WheelMax;
    public int selfDrawnAdd;
    public int isMenQing;
    public int isZhongZhang;
    public int isJiangDui;

}
[System.Serializable]
public class C2SDisMiss
{
    public int uid;
    public string token;
    /// <summary>
    /// rid is a string here, while S2CCreateRoom returns it as an int.
    /// </summary>
    public string rid;
}
[System.Serializable]
public class C2SForgetPwd
{
    public int account;
    public string pwd;
    public string phone;
    public string msgCode;
}
[System.Serializable]
public class C2SGetAccountInfo
{
    public int uid;
    public string token;
    public int tuid;
    public bool rc4;
}
[System.Serializable]
public class C2SGetGameport
{
    public int uid;
    public string token;
    public int index;
	public int roomNo;
    /// <summary>
    /// type starts at 1 in every new instance unless the caller overwrites it. client in C2SLogin
    /// works the same way.
    /// </summary>
    public int type = 1;
}
[System.Serializable]
public class C2SGetRoomList
{
    public int uid;
    public string unionid;
    public string token;
    public int page;
}
[System.Serializable]
public class C2SGetRecordList
{
    public int uid;
    public string recordId;
    public string token;
    public int rc4;
}

[System.Serializable]
public class C2SGuestLogin
{
    public int system;
    public int netmode;
    public string nick;
    public string unionid;
    public string imei;
    public string imsi;
    public string mac;
    public string pmodel;
    public string did;
    public int pv;
    public string version;
}
[System.Serializable]
public class C2SGuestRegister
{
    public int system;
    public int netmode;
    public string nick;
    public string unionid;
    public string imei;
    public string imsi;
    public string mac;
    public string pmodel;
    public string did;
    public int pv;
    /// <summary>
    /// Version is capitalized here but lower case in C2SGuestLogin and C2SLogin, so the keys differ
    /// under name-based mapping.
    /// </summary>
    public string Version;
    public string type;
}
[System.Serializable]
public class C2SLogin
{
    public int client = 1;
    public string uuid;
    public string account;
    public string type;
    public string password;
    public int system;
    public int netmode;
    public string nick;
    public string unionid;
    public string imei;
    public string imsi;
    public string mac;
    public string pmodel;
    public string did;
    public string version;
    public string code;
    public string access_token;
    public string openid;
    public string channelid;
}
[System.Serializable]
public class C2SModifyPwd
{
    public int uid;
    public string token;
    public string oldpw;
    public string newpw;
}
[System.Serializable]
public class C2SSendSms
{
    public int type;
    public string account;
    public int uid;
    public string phone;
}
[System.Serializable]
public class C2SSetPhone
{
    public int uid;
    public string token;
    public string phone;
    public string msgCode;
}
/// <summary>
/// Static frame-time helper. Its Update methods convert Unity's Time.deltaTime from seconds to
/// milliseconds and store it in deltaTime or fixedDeltaTime, which stay at 0 until one of them
/// runs.
/// </summary>
public class GameTime
{
    public static float deltaTime = 0;
    public static float fixedDeltaTime = 0;
    public static void UpdateTime()
    {
        // fixedTime and fixedTime2 are one frame's length in milliseconds at 60 and 30 frames per
        // second, the same unit as cur.
        float cur = UnityEngine.Time.deltaTime*1000;
        if (cur < fixedTime)
        {
            deltaTime = cur;
        }
        else
        {
            if (Common.GAME_FRAME == 60)
            {
                deltaTime = fixedTime;
            }
            else
            {
                deltaTime = fixedTime2;

            }
        }
        deltaTime = fixedTime2;
    }

    public static void UpdateFixedTime()
    {
        float cur = UnityEngine.Time.deltaTime * 1000;
        // Stores the raw frame time with no clamping, so a 0.02 s frame gives 20.
        fixedDeltaTime = cur;
    }

    public static void UpdateTime30()
    {
        float cur = UnityEngine.Time.deltaTime * 1000;
        // A 10 ms frame is kept as 10. A 20 ms frame is at or above fixedTime, so it is stored as
        // fixedTime2, about 33.33.
        if (cur < fixedTime)
        {
            deltaTime = cur;
        }
        else
        {
            deltaTime = fixedTime2;
        }
    }


    public static float deltaTime2
    {
        get
        {
            // Computed from the current frame on each read, so a 0.016 s frame gives 32.
            return UnityEngine.Time.deltaTime* 2 * 1000;
        }
    }




    public static float fixedTime
    {
        get
        {
            return 16.6f;
        }
    }

    public static float fixedTime2
    {
        get
        {
            // The literal rounds to the nearest float, about 33.333332.
            return 33.333333333333333333f;
        }
    }

}


[System.Serializable]
public class PropInfo
{
    public int value;
}
[System.Serializable]
public class S2CAccountInfo
{
    public int result;
    public int uid;
    public string nick;
    public int sex;
    public string area;
    public string icon;
    public string contact;
    public string userinfo;
    public string dateline;
    /// <summary>
    /// coin and gem arrive as strings here, while S2CBuyGem has coin as an int, so numeric use
    /// needs a parse.
    /// </summary>
    public string coin;
    public string gem;
    public int accu;
    public int telfee;
    public int wins;
    public int totalGames;
    public string winRate;
    public int faileds;
    public string gift;
    public int vt;
    public int charm;
    public string createtime;
    public string vername;
    public string account;
}
[System.Serializable]
public class S2CBuyGem
{
    public int result;
    public string msg;
    public int coin;
    public string gem;
    public string prop;
}
[System.Serializable]
public class S2CCreateAccount
{
    public int result;
    public string account;
    public string password;
    public string uid;
    public string msg;
}
[System.Serializable]
public class S2CCreateAccountInfo
{
    public int result;
    public string msg = "";
    public S2CCreateAccountInfo(string jsonText)
    {
    }
}
[System.Serializable]
public class S2CCreateRoom
{
    public int result;
    public int rid;
    public int prop;
    public string msg;
}
[System.Serializable]
public class S2CGetGamePort
{
    public int result;
    public string ip;
    public int port;
}
[System.Serializable]
public class S2CGetProducts
{
    public string pid;
    public string cid;
    public string name;
    public string showStats;
    public string description;
    public string price;
    public string icon;
    public string gems;
    public string status;
}
[System.Serializable]
public class S2CGetRoomList
{
    public int result;
    public object room;
    public string msg;
}
[System.Serializable]
public class S2CGuestRegister
{
    public int result;
    public string uid;
    public string uuid;
    public string did;
    public string password;
    public string createtime;
    public string dateline;
    public string msg;
}
[System.Serializable]
public class S2CLiuShui
{
    public string nick;
    public int uid;
    public string icon;
    public int num;
    public string recordId;
}



/// <summary>
/// These three classes map numbered keys to ints, one field each: unread_1 to unread_4, prop_1 to
/// prop_7 and gift_1 to gift_7.
/// </summary>
[System.Serializable]
public class UnreadMessageNum
{
	public int unread_1;
	public int unread_2;
	public int unread_3;
	public int unread_4;
}

[System.Serializable]
public class PropData
{
	public int prop_1;
	public int prop_2;
	public int prop_3;
	public int prop_4;
	public int prop_5;
	public int prop_6;
	public int prop_7;
}

[System.Serializable]
public class GiftInfo
{
	public int gift_1;
	public int gift_2;
	public int gift_3;
	public int gift_4;
	public int gift_5;
	public int gift_6;
	public int gift_7;
}
