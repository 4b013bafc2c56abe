/*
 * Builds the request bodies for account, login, password, phone, room and record calls. Each
 * static method fills a C2S request object from its arguments, turns it into JSON with JsonUtility
 * and returns the UTF-8 bytes. The methods keep no state, so they can be called in any order. The
 * registration, guest registration and login builders log an error when imei, imsi and mac are all
 * empty, but they still build and return the body.
 */
using UnityEngine;

public class PhpInfoFactory
{
    /// <summary>
    /// Registration body. The device fields are copied as given, whether empty or not.
    /// </summary>
    public static byte[] CreateAccountForm(string type, string account, string password, string captcha, int pv, string unionid, string imei, string imsi, string mac, string pmodel, string did)
    {
        if (string.IsNullOrEmpty(imei) && string.IsNullOrEmpty(imsi) && string.IsNullOrEmpty(mac)) {
			// Only logs. The request is still built, so the server gets whatever device values
			// were passed.
			Debug.LogError("imei , imsi , mac都为空");
		}
		// The type field in the body is always the literal "reg".
		C2SCreateAccount requestInfo = new C2SCreateAccount
		{
			type = "reg",
			account = account,
			password = password,
			pv = pv,
            unionid = unionid,
			imei = imei,
            imsi = imsi,
            mac = mac,
            pmodel = pmodel,
            did = did
		};
		// JsonUtility uses the field names as JSON keys, so renaming a field in a C2S class
		// changes what the server receives.
		string s = JsonUtility.ToJson(requestInfo);
		return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// The version argument is written to the field Version with a capital V, so its JSON key
    /// differs from the lowercase version key in the login and guest login bodies.
    /// </summary>
    public static byte[] CreateGuestRegister (int system, int netmode, string nick, string unionid, string imei, string imsi, string mac, string pmodel, string did, int pv, string version, string type)
    {
        if (string.IsNullOrEmpty(imei) && string.IsNullOrEmpty(imsi) && string.IsNullOrEmpty(mac))
        {
            Debug.LogError("imei , imsi , mac都为空");
        }
        C2SGuestRegister requestInfo = new C2SGuestRegister() {

            system = system,
            netmode = netmode,
            nick = nick,
            unionid = unionid,
            imei = imei,
            imsi = imsi,
            mac = mac,
            pmodel = pmodel,
            did = did,
            pv = pv,
            Version = version,
            type = type
        
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    public static byte[] CreateLoginForm(string uuid, string account, string password, string type, int system, int netmode, string nick, string unionid, string imei, string imsi, string mac, string pmodel, string did, string version ,string code, string access_token, string openid)
    {
        if (string.IsNullOrEmpty(imei) && string.IsNullOrEmpty(imsi) && string.IsNullOrEmpty(mac))
        {
            Loger.LogError("imei , imsi , mac都为空");
        }
        // Besides its arguments, the login body takes channelid from ConfigManager.ins, so that
        // object must be set up before login.
        C2SLogin requestInfo = new C2SLogin() {
            uuid = uuid,
            account = account,
            password = password,
            type = type,
            system = system,
            netmode = netmode,
            nick = nick,
            unionid = unionid,
            imei = imei,
            imsi = imsi,
            mac = mac,
            pmodel = pmodel,
            did = did,
            version = version,
            code = code,
			access_token =access_token,
			openid = openid,
            channelid = ConfigManager.ins.channelid
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// Unlike the other registration and login builders, this one does no check on empty device
    /// fields.
    /// </summary>
    public static byte[] CreateGuestLogin (int system, int netmode, string nick, string unionid, string imei, string imsi, string mac, string pmodel, string did, int pv, string version)
    {
        C2SGuestLogin requestInfo = new C2SGuestLogin() {
            system = system,
            netmode = netmode,
            nick = nick,
            unionid = unionid,
            imei =imei,
            imsi = imsi,
            mac = mac,
            pmodel = pmodel,
            did = did,
            pv = pv,
            version = version
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// uid and token go in with both passwords, so the session must already exist.
    /// </summary>
    public static byte[] CreateModifyPwd(int uid, string token, string oldpw, string newpw)
    {
        C2SModifyPwd requestInfo = new C2SModifyPwd()
        {
            uid = uid,
            token = token,
            oldpw = oldpw,
            newpw = newpw
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    public static byte[] CreateCaptcha()
    {
        // Callers get null here instead of a byte array.
        return null;
    }

    /// <summary>
    /// Phone-binding body: the user session plus the phone number and the code received by SMS.
    /// </summary>
    public static byte[] SetPhone(int uid,string token,string phone,string msgCode)
    {
        C2SSetPhone requestInfo = new C2SSetPhone() {
            uid = uid,
            token = token,
            phone = phone,
            msgCode = msgCode
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// The type value is passed on unchanged; this method gives it no meaning.
    /// </summary>
    public static byte[] SendSms(int type ,string account,int uid,string phone)
    {
        C2SSendSms requestInfo = new C2SSendSms()
        {
            type = type,
            account = account,
            uid = uid,
            phone = phone
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// Here account is an int, while SendSms takes account as a string.
    /// </summary>
    public static byte[] ForgetPwd(int account, string pwd, string phone, string msgCode)
    {
        C2SForgetPwd requestInfo = new C2SForgetPwd() {
            account = account,
            pwd = pwd,
            phone = phone,
            msgCode = msgCode
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// Each rule option goes in as an int and is copied unchanged into the body; no value is
    /// checked or limited.
    /// </summary>
    public static byte[] CreateRoom(int uid, string unionid, string token, int tableType, int isChangeCard, int isForwardCall, int isOneNine, int isSkyEarth, int isMenQing, int isZhongZhang, int isJiangDui,int MaxMulti,int WheelMax,int selfDrawnAdd)
    {
        C2SCreateRoom requestInfo = new C2SCreateRoom() {
            uid = uid,
            unionid = unionid,
            token = token,
            tableType = tableType,
            isChangeCard = isChangeCard,
            isForwardCall = isForwardCall,
            isOneNine = isOneNine,
            isSkyEarth = isSkyEarth,
            isMenQing = isMenQing,
            isZhongZhang = isZhongZhang,
            isJiangDui = isJiangDui,
            MaxMulti = MaxMulti,
            WheelMax = WheelMax,
            selfDrawnAdd = selfDrawnAdd
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    public static byte[] DismissRoom(int uid, string token, string rid)
    {
        C2SDisMiss requestInfo = new C2SDisMiss() {
            uid = uid,
            token = token,
            rid = rid
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// The roomNum argument is written to the field roomNo.
    /// </summary>
    public static byte[] GetGamePort(int uid, string token, int index,int roomNum)
    {
        C2SGetGameport requestInfo = new C2SGetGameport() {
            uid = uid,
            token = token,
            index = index,
            roomNo = roomNum
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// selUid goes into the field tuid, which names the account being asked about; uid and token
    /// name the caller.
    /// </summary>
    public static byte[] GetRoleInfo(int uid, string token, int selUid, bool rc4)
    {
        C2SGetAccountInfo requestInfo = new C2SGetAccountInfo() {
            uid = uid,
            token = token,
            tuid = selUid,
            rc4 = rc4
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    public static byte[] GetRoomList(int uid, string unionid, string token, int page)
    {
        C2SGetRoomList requestInfo = new C2SGetRoomList() {

            uid = uid,
            unionid = unionid,
            token = token,
            page = page
        };
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    public static byte[] GetFightRecord(int uid,string recordID, string token)
    {

        C2SGetRecordList requestInfo = new C2SGetRecordList()
        {
            uid = uid,
            token = token
        };
        // recordId is set only for a non-empty id. For GetFightRecord(5, "", t) the field keeps
        // the default value the request object gives it.
        if (!string.IsNullOrEmpty(recordID))
            requestInfo.recordId = recordID;
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }

    /// <summary>
    /// Builds the same body as GetFightRecord with the same request type, so equal arguments give
    /// identical bytes.
    /// </summary>
    public static byte[] GetRecordLiuShui(int uid, string recordID, string token)
    {

        C2SGetRecordList requestInfo = new C2SGetRecordList()
        {
            uid = uid,
            token = token
        };
        if (!string.IsNullOrEmpty(recordID))
            requestInfo.recordId = recordID;
        string s = JsonUtility.ToJson(requestInfo);
        return System.Text.Encoding.UTF8.GetBytes(s);
    }
}
