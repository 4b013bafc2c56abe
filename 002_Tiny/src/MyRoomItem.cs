/*
 * One row in the room list. It shows the room number, type label and player count from ri, and
 * offers dismiss, invite and enter actions. Dismissing asks for confirmation in a small popup,
 * then posts the request and destroys the row when the server returns result "0". Inviting builds
 * a text summary of the room rules and sends it with a share link. Clicking the row itself
 * requests the game server list for the room id.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Text;
using LitJson;

public class MyRoomItem : BaseView
{
	private Text roomNum;

	private Image roomType;

	private Text playerNum;

	private Button jiesan;

	private Button yaoqing;

	public string shortBundle;

	/// <summary>
	/// Indexed by int.Parse(tableType), so tableType "1" gives the first non-empty name and index 0
	/// is blank.
	/// </summary>
	public static string[] tableTypeName = new string[] { "", "血战到底", "血流成河", "血流玩法", "血战玩法", "TableType5", "TableType6", "TableType6" };

	private S2CRoomItem _ri;

	public override void Start()
	{
		base.Start();
		roomNum = GetText("roomnum");
		roomType = GetImage("imagetype");
		playerNum = GetText("playernum");
		jiesan = GetButton("jiesan", OnJieSan, true, false);
		yaoqing = GetButton("yaoqing", OnYaoQing);
		GetComponent<Button>().onClick.AddListener(OnBtnEnterRoomById);
		Init();
	}

	private void Init()
	{
		if (_ri != null)
		{
			roomNum.text = _ri.rid.ToString();
			// Only table type "1" changes the sprite, and only when a bundle name was given. Other
			// types keep the prefab image.
			if (_ri.tableType == "1" && shortBundle.Length > 0)
			{
				roomType.sprite = ABManager.ins.GetSprite("img_label_xuezhan", shortBundle);
			}
			playerNum.text = _ri.PlayerCount.ToString();
		}
	}

	public S2CRoomItem ri
	{
		get { return _ri; }
		set { _ri = value; }
	}

	private void OnJieSan()
	{
		System.Action okFun = () => { StartCoroutine(JieSanRoom(_ri.rid)); };
		System.Action closeFun = () => { };
		var bg = ABManager.ins.LoadPrefab(UIConst.POPWINDOWSMALLPANEL, "popwindowsmallpanel") as GameObject;
		var poppanel = GameObject.Instantiate(bg, UIManager.ins.uiLayer.transform);
		var pop = poppanel.GetComponent<PopWindowSmallPanel>();
		// The prefab is given a PopWindowSmallPanel when it has none of its own.
		if (pop == null)
		{
			pop = poppanel.AddComponent<PopWindowSmallPanel>();
		}
		pop.OnInitInfo("是否解散房间？", okFun, "确定", closeFun, "取消", "提示");
	}

	IEnumerator JieSanRoom(string rid)
	{
		byte[] postBytes = PhpInfoFactory.DismissRoom(RoleManager.ins.roleInfo.uid, RoleManager.ins.roleInfo.token, rid);
		WWW www = new WWW(Common.server_ip + PhpConst.DIS_MISS_ROOM_URL, postBytes);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			Loger.Log(www.text);
			JsonData jd = JsonMapper.ToObject(www.text);
			if (jd.Keys.Contains("result"))
			{
				// On result "0", the row's buttons are disabled and the row is destroyed. A msg
				// from the server is shown whatever the result, and a network error shows nothing.
				if (jd["result"].ToString().Equals("0"))
				{
					Loger.Log("房间已删除");
					jiesan.interactable = false;
					yaoqing.interactable = false;
					Destroy(gameObject);
				}
			}
			if (jd.Keys.Contains("msg"))
			{
				EC.dispatch(EventList.LOBBY_SHOW_MSG, jd["msg"].ToString());
			}
		}
	}
    public void OnBtnEnterRoomById()
    {
        if (_ri == null)
            return;
        // rid is stored as a string and parsed here. Only a positive id starts the lookup, which
        // runs as a coroutine on this row.
        int rid = int.Parse(_ri.rid);
        if (rid > 0)
        {
            StartCoroutine(CreateRoomDataLogic.ins.GetServerIpList(rid));
        }
    }
	private void OnYaoQing()
	{
		// More than 3 players counts as full, so a 4-player room shows the full message instead of
		// sending an invite.
		if (_ri.PlayerCount > 3)
		{
			EC.dispatch(EventList.LOBBY_SHOW_MSG, "房间人数已满");
			return;
		}
		// For example, rid "123", tableType "1", WheelMax 8 and MaxMulti 4 give
		// "房间号:123，血战到底，8局，4番封顶". Each rule flag that parses above zero then appends its own
		// label.
		StringBuilder sb = new StringBuilder("房间号:" + _ri.rid);
		sb.Append("，" + tableTypeName[int.Parse(_ri.tableType)]);
		sb.Append("，" + _ri.WheelMax + "局");
		sb.Append("，" + _ri.MaxMulti + "番封顶");
        if (int.Parse(_ri.isChangeCard) > 0)
		{
			sb.Append("，换三张");
		}
		if (int.Parse(_ri.isForwardCall) > 0)
		{
			sb.Append("，呼叫转移");
		}
		if (int.Parse(_ri.isOneNine) > 0)
		{
			sb.Append("，带幺九");
		}
		if (int.Parse(_ri.isSkyEarth) > 0)
		{
			sb.Append("，天地胡");
		}
		App2UnityController.instance.SendWechatInvitation("开房来打开心麻将", sb.ToString(), Common.share_ip + "share/invitation.php?rid=" + _ri.rid);
	}
}
