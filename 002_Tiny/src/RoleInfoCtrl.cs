/*
 * Shows a player's profile. OnData keeps the S2CAccountInfo passed in. Start finds the widgets and
 * calls InitParam, so the data must arrive before Start for anything to appear. The texts are
 * filled only when RoleManager.ins.roleInfo exists. The sex and head images are set whenever data
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleInfoCtrl : BaseView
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
		roleHead = GetImage("headmask/rolehead");
		sex = GetImage("sex");

		InitParam ();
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
				infoText.text = "总局数: "+ai.totalGames;
            }
			ABManager.ins.SetModuleIcon(sex,UIConst.COMMON_RES,ai.sex+"");
			// An icon string longer than two characters is downloaded as the head image. A shorter
			// one falls back to the built-in sprite for the player's sex: sex 1 gives "player_1".
			if (ai.icon.Length > 2) {
				AsyncImageDownload.Instance.SetAsyncImage(ai.icon,roleHead);
			} else {
				ABManager.ins.SetModuleIcon(roleHead,UIConst.COMMON_RES,"player_"+ai.sex);
			}
        }
    }
    void OnClose()
	{
		// The widget references are dropped before the panel is destroyed.
		closeBtn =null;
		roleName = null;
		infoText = null;
		winText = null;
		gemText = null;
		sex = null;
		idText = null;
		roleHead = null;
		OnDestroy();
		ButtonEffect.PlayBtnVoiceOnMainCamera ();
	}
	public override void InitAwake()
	{
		base.InitAwake();
	}

	void OnClickBlack(GameObject source){
        OnClose();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
}
