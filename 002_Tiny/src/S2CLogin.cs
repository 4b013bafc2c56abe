/*
 * Holds the server's login reply for the current player. RoleManager.ins.roleInfo stores one, and
 * other code reads its uid and token to build requests. Fields are plain public members for JSON
 * mapping, except gem.
 */
using System;
using LitJson;

[Serializable]
public class S2CLogin
{
    public int result;//{"result":0,"event":"login","uid":"1"}
    public int uid;
    public string uuid;
    public string account;
    public string nick;
    public int sex;
    public string userinfo;
    public string area;
    public string contact;
    public string oneselfProCode;
    public string inviterProCode;
    public string icon;
    public string type;
    public string modify_pw;
    public string status;
    public int coin;
    /// <summary>
    /// Writing _gem directly skips the refresh event that the gem setter raises.
    /// </summary>
    private int _gem;
    public int gem
    {
        get { return _gem; }
        // The event fires on every assignment, even when the value is unchanged; reading gem has
        // no side effect.
        set { _gem = value; EC.dispatch(EventList.REFRESH_YUANBAO); }
    }
    public int charm;
    public int level;
    public int accu;

    public int telfee;
    public int bank;
    public int question;
    public int m_accu;
    public int m_level;
    public string m_round;
    public int vip_type;//会员标志
    public string vip_day;//会员天数
    public string vip_level;
    public string vip_time;//会员开始时间
    public int vipvalid;
    public GiftInfo gift;
    public PropData prop;
    public int wins;
    public string faileds;
    public int fails;
    public int maxfan;
    public int bestfan;
    public int paytotal;
    public int bag;
    public string token;
    public string did;
    public int payed;
    public string scode;
    public int nsr;
    public int nvr;
    public int update;
    public int apk_type;
    public int smsg;
    public int announcement;
    public string imip;
    public int discount;//会员折扣
    public string extra;//额外信息
    public string friends;
    public UnreadMessageNum unread;//未读消息数量
    public string access_token;
    public string openid;
    public int isRealNameCheck;
    public int isRealNameChecked;
}
