/*
 * Collects a name and an identity card number and submits them. OnBtnOkClicked checks the inputs,
 * and SetIdentityNum posts uid, name and idCard as JSON, shows the server's message and closes the
 * panel when result is "0".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 实名认证
/// </summary>
public class IdentifyPanel : BaseView {
    public Button btnOK;
    public InputField inputName;
    public InputField inputIdentify;

    public override void Start()
    {
        base.Start();
        btnOK = GetButton("Button_OK", OnBtnOkClicked);
        inputName = GetInputField("InputField_Name");
        inputIdentify = GetInputField("InputField_IdebtityCard");
    }

    public void OnBtnOkClicked()
    {
        string nameStr = inputName.text;
        string identityStr = inputIdentify.text;
        if (string.IsNullOrEmpty(nameStr))
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "请输入正确的姓名");
        }
        else if(string.IsNullOrEmpty(identityStr) || identityStr.Length != 18)
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "请输入正确的身份证号");
        }
        else
        {
            StartCoroutine(SetIdentityNum(nameStr, identityStr));
        }
    }

    IEnumerator SetIdentityNum(string name,string identityNum)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        data.Add("name", name);
        data.Add("idCard", identityNum);

        string json = JsonMapper.ToJson(data);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        WWW www = new WWW(Common.server_ip + PhpConst.REALNAME_IDENTITY, postBytes);
        yield return www;
        // On a network error nothing is shown and the panel stays open.
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if(jd.Keys.Contains("msg"))
            {
                // The message is shown for any response that carries one, rejections included.
                EC.dispatch(EventList.LOBBY_SHOW_MSG, jd["msg"].ToString());
            }
            if(jd.Keys.Contains("result") && jd["result"].ToString() == "0")
            {
                OnDestroy();
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
