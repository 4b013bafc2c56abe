/*
 * Lets the player bind an inviter code, or shows the code already bound. On start, a player who
 * already has inviterProCode sees that code under a swapped title, and the input form is hidden.
 * Otherwise a non-empty entry is posted by SetPromotionCode. A successful reply stores the
 * returned code, tells LobbyController to recheck its button and closes the panel. Messages go out
 * through the LOBBY_SHOW_MSG event rather than through a tip on this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class TuiJianMaPanel : BaseView
{
    private Button btnClose;
    private Button btnGet;
    private Button btnOK;
    private InputField inputField;
    private GameObject imageHelp;
    private GameObject imagebg;
    private Image imageTitle;
    private Text tuijianmaText;
    private GameObject content;
    public override void Start()
    {
        btnClose = GetButton("Image_bg/Button_Close", OnBtnClosedClicked);
        // The help page's close button closes the whole panel, not just the help page.
        GetButton("Image_Help/Button_Close_Help", OnBtnClosedClicked);

        btnGet = GetButton("Image_bg/Content/Button_Get", OnBtnGetClicked);
        btnOK = GetButton("Image_bg/Content/Button_OK", OnBtnOKClicked);

        inputField = GetInputField("Image_bg/Content/InputField");
        imageHelp = GetGameObject("Image_Help");
        imagebg = GetGameObject("Image_bg");
        content = GetGameObject("Image_bg/Content");

        imageTitle = GetImage("Image_bg/Image_Title");
        tuijianmaText = GetText("Image_bg/Image_TuiJianMa/Text_TuiJianMa");
        CheckTuiJianMa();
    }

    /// <summary>
    /// With no inviter code it returns at once, leaving the prefab's input form as laid out.
    /// </summary>
    public void CheckTuiJianMa()
    {
        if (string.IsNullOrEmpty(RoleManager.ins.roleInfo.inviterProCode))
        {
            return;
        }
        ABManager.ins.SetModuleIcon(imageTitle, uiData.shortAssetbundle, "img_wodetuijianma");
        imageTitle.SetNativeSize();
        tuijianmaText.text = "我的推荐人：" + RoleManager.ins.roleInfo.inviterProCode;
        // Activates the parent image that holds the code text.
        tuijianmaText.transform.parent.gameObject.SetActive(true);
        content.SetActive(false);
    }

    public void OnBtnOKClicked()
    {
        string str = inputField.text;
        if (str.Length > 0)
        {
            StartCoroutine(SetPromotionCode(str));
        }
        else 
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "请输入正确的推荐码");
        }
    }

    /// <summary>
    /// Hides the main page and shows the help page in its place.
    /// </summary>
    public void OnBtnGetClicked()
    {
        imagebg.SetActive(false);
        imageHelp.SetActive(true);
    }

    public void OnBtnClosedClicked()
    {
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Posts uid, token and the entered code. A reply without a result key does nothing. With one,
    /// gem and msg are applied whatever the result, but only result 0 stores the code, refreshes
    /// the lobby button and closes the panel. int.Parse throws if result is not an integer string.
    /// </summary>
    private IEnumerator SetPromotionCode(string code)
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("proCode", code);
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        WWW www = new WWW(Common.server_ip + PhpConst.SET_PROMOTION_CODE, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                int res = int.Parse(jd["result"].ToString());
                if (res == 0)
                {
                    if (jd.Keys.Contains("proCode"))
                    {
                        RoleManager.ins.roleInfo.inviterProCode = jd["proCode"].ToString();
                    }
                    (FindObjectOfType(typeof(LobbyController)) as LobbyController).CkeckTuiJianMaBtn();
                    OnDestroy();
                }
                if (jd.Keys.Contains("gem"))
                {
                    RoleManager.ins.roleInfo.gem = int.Parse(jd["gem"].ToString());
                }
                if (jd.Keys.Contains("msg"))
                {
                    EC.dispatch(EventList.LOBBY_SHOW_MSG, jd["msg"].ToString());
                }
            }
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, www.error);
        }
    }
}
