/*
 * Shows a player's profile, with the same flow as RoleInfoCtrl. OnData stores the account info,
 * and Start looks up the widgets and fills them through InitParam. The two extra texts are looked
 * up with an empty path and get no values here. Nick, id, gems, win rate and games played are
 * written only when RoleManager.ins.roleInfo exists. The sex icon and the head are set whenever
 * data is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleInfoLobbyCtrl : BaseView
{
    private Button closeBtn;
    private Text roleName;
    private Text infoText;
    private Text winText;
    private Text gemText;
    private Image sex;
    private Text idText;
    private Image roleHead;
    private Image black;
    private Text tuijianrenText;
    private Text wodetuijianmaText;

    private S2CAccountInfo ai;
    public override void OnData(object data)
    {
        base.OnData(data);
        ai = data as S2CAccountInfo;
    }
    public override void Start()
    {
        closeBtn = GetButton("bg/closebtn", OnClose);
        roleName = GetText("rolename");
        infoText = GetText("infotext");
        winText = GetText("wintext");
        gemText = GetText("gemtext");
        idText = GetText("idtext");
        tuijianrenText = GetText("");
        wodetuijianmaText = GetText("");
        roleHead = GetImage("headmask/rolehead");
        sex = GetImage("sex");

        InitParam();
    }
    void InitParam()
    {
        if (ai != null)
        {
            if (RoleManager.ins.roleInfo != null)
            {
                roleName.text = ai.nick;
                idText.text = "ID: " + ai.uid;
                gemText.text = ai.gem;
                winText.text = "胜率: " + ai.winRate;
                infoText.text = "总局数: " + ai.totalGames;
            }
            ABManager.ins.SetModuleIcon(sex, UIConst.COMMON_RES, ai.sex + "");
            // An icon longer than two characters is loaded from its address. A shorter one uses
            // the sex-based sprite, so sex 2 gives "player_2".
            if (ai.icon.Length > 2)
            {
                AsyncImageDownload.Instance.SetAsyncImage(ai.icon, roleHead);
            }
            else
            {
                ABManager.ins.SetModuleIcon(roleHead, UIConst.COMMON_RES, "player_" + ai.sex);
            }
        }
    }
    void OnClose()
    {
        closeBtn = null;
        roleName = null;
        infoText = null;
        winText = null;
        gemText = null;
        sex = null;
        idText = null;
        roleHead = null;
        // Fields are cleared first, then the view is destroyed, then the shared button sound
        // plays.
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
    public override void InitAwake()
    {
        base.InitAwake();
    }

    void OnClickBlack(GameObject source)
    {
        // OnClose already plays the button sound, so this path plays it a second time.
        OnClose();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
}
