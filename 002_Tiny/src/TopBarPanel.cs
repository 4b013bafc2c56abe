/*
 * Top bar of the room screen: Start wires the invite, record, horse-buying and room-info buttons
 * through BaseView.GetButton and puts a temporary tip image on the room-info button. The invite
 * and room-info handlers build text from the static RoomController.roomConfig. The record and
 * horse handlers send empty requests over SocketMgr.room. Refusals are reported by dispatching
 * ROOM_SHOW_MSG, which RoomPanelUIManager shows as a tip.
 */
using protobean;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class TopBarPanel : BaseView
{

    // Use this for initialization
    public override void Start()
    {
        GetButton("Button_WeChatInvite", OnBtnWeChatClicked, true, true);
        GetButton("Button_DuiJu", OnBtnGuiJuLiuShuiClicked, true, true);
        GetButton("Button_MaiMa", OnMaiMaBtnClicked, true, true);
        Button btnRoomInfo = GetButton("Image_Round", OnBtnRoomInfoClicked, true, true);
        // The tip prefab is parented to the room-info button and removed after 6 seconds.
        GameObject obj = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Room/Image_Tip"), btnRoomInfo.transform);
        Destroy(obj, 6);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 微信邀请按钮被点击
    /// </summary>
    public void OnBtnWeChatClicked()
    {
        Debug.Log("OnBtnWeChatClicked");
        // A room id below 1 counts as missing room info: a message is dispatched and nothing is
        // shared.
        if (RoomController.roomConfig.Rid < 1)
        {
            EC.dispatch(EventList.ROOM_SHOW_MSG, "房间信息获取失败，请重新创建房间");
            return;
        }
		
        // The invite text opens with the room id, the game type name, the round count and the fan
        // cap, joined by Chinese commas; the optional rules are appended after these.
        StringBuilder content = new StringBuilder("房间号:" + RoomController.roomConfig.Rid);
        content.Append("，" + RoomController.tableTypeName[RoomController.roomConfig.Gametype]);
        content.Append("，" + RoomController.roomConfig.WheelMax + "局");
        content.Append("，" + RoomController.roomConfig.MaxMulti + "番封顶");
        if (RoomController.roomConfig.IsChangeCard)
        {
            content.Append("，换三张");
        }
        if (RoomController.roomConfig.IsForwardCall)
        {
            content.Append("，呼叫转移");
        }
        if (RoomController.roomConfig.IsOneNine)
        {
            content.Append("，带幺九");
        }
        if (RoomController.roomConfig.IsSkyEarth)
        {
            content.Append("，天地胡");
        }
        if (RoomController.roomConfig.IsMenQing)
        {
            content.Append("门清 ");
        }
        if (RoomController.roomConfig.IsZhongZhang)
        {
            content.Append("中张 ");
        }
        if (RoomController.roomConfig.IsJiangDui)
        {
            content.Append("将对 ");
        } 


        // The share link is Common.share_ip plus share/invitation.php, with the room id as the rid
        // query value.
        App2UnityController.instance.SendWechatInvitation( "开房来打开心麻将", content.ToString(), Common.share_ip + "share/invitation.php?rid=" + RoomController.roomConfig.Rid);
    }

    /// <summary>
    /// 对局流水
    /// </summary>
    public void OnBtnGuiJuLiuShuiClicked()
    {
        // Blocked with a message in playback mode; otherwise an empty win/loss record request is
        // sent.
        if(PlaybackManager.Ins.isPlaybackMode)
        {
            EC.dispatch(EventList.ROOM_SHOW_MSG, "回放模式无法使用！");
            return;
        }
        ProCtsReqWinLossRecord bean = new ProCtsReqWinLossRecord();
        SocketMgr.room.SendMsg(ROOM_MSG_ID.CTS_REQ_WIN_LOSS_RECORD, bean);
    }

    /// <summary>
    /// 买马
    /// </summary>
    public void OnMaiMaBtnClicked()
    {
        ProCtsReqBuyHorse bean = new ProCtsReqBuyHorse();
        SocketMgr.room.SendMsg(ROOM_MSG_ID.CTS_REQ_BUY_HORSE, bean);
    }

    /// <summary>
    /// 查看当前玩法
    /// </summary>
    public void OnBtnRoomInfoClicked()
    {
        WanFaData data;
        data = new WanFaData();
        StringBuilder strMode = new StringBuilder();
        // strMode collects the game type and the 换三张 and 呼叫转移 rules, while strModeR collects the
        // remaining rules; each entry ends in a space, and WanFaData carries the two strings
        // separately.
        StringBuilder strModeR = new StringBuilder();
        // The game type is named as in RoomController.tableTypeName.
        strMode.Append(RoomController.tableTypeName[RoomController.roomConfig.Gametype] + " ");
        if (RoomController.roomConfig.IsChangeCard)
        {
            strMode.Append("换三张 ");
        }
        if (RoomController.roomConfig.IsForwardCall)
        {
            strMode.Append("呼叫转移 ");
        }
        if (RoomController.roomConfig.IsOneNine)
        {
            strModeR.Append("带幺九 ");
        }
        if (RoomController.roomConfig.IsSkyEarth)
        {
            strModeR.Append("天地胡 ");
        }
        if (RoomController.roomConfig.IsMenQing)
        {
            strModeR.Append("门清 ");
        }
        if (RoomController.roomConfig.IsZhongZhang)
        {
            strModeR.Append("中张 ");
        }
        if (RoomController.roomConfig.IsJiangDui)
        {
            strModeR.Append("将对 ");
        }
        data.strMode = strMode.ToString();
        data.strModeR = strModeR.ToString();
        data.strFenDing = RoomController.roomConfig.MaxMulti + "番";
        // TouchCardType 1 selects 自摸加底; any other value selects 自摸加倍.
        data.strZiMo = RoomController.roomConfig.TouchCardType == 1 ? "自摸加底" : "自摸加倍";
        UIManager.ins.ShowUI(UIConst.ROOM_WANFA_PANEL, "WanFaPanel", data, null, true);
    }


}
