/*
 * Shows the player's mail list and lets each mail be deleted or have its attachment claimed. Start
 * binds the close button and starts GetMailsCo. GetMailsCo posts a JSON body of uid, token and
 * mail type to the server, then rebuilds the scroll list from the reply's list array through
 * InitAnItem. Each row's button calls OnItemClicked, which picks DeleteMailCo or GetMailRewardCo
 * by the same test InitAnItem uses to choose the row's sprite. Both of those coroutines reload the
 * list with GetMailsCo after a successful request, so the rows follow the server after every
 * action.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MailPanelCtrl : BaseView
{
	/// <summary>
	/// Parent of the mail rows. It is found in Start, so GetMailsCo has to run after Start.
	/// </summary>
	private Transform scrollContent;

	/// <summary>
	/// Row prefab, loaded from the view's asset bundle the first time a reply arrives and reused
	/// after that.
	/// </summary>
	private GameObject itemTemplete;

	public override void Start()
	{
		base.Start();
        scrollContent = transform.Find("Image_Bg/Scroll View/Viewport/Content");
        GetButton("Image_Bg/Button_Close", OnBtnCloseClicled);
        // Type "3" is the only mail type this panel asks for, and the delete and reward requests
        // send the same value.
        StartCoroutine(GetMailsCo("3"));
    }

    IEnumerator GetMailsCo(string mtype)
    {
        // The loading overlay is hidden at the end on both the success branch and the error
        // branch.
        UIManager.ins.ShowLoading(transform);
        var dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("mtype", mtype);
        var json = JsonMapper.ToJson(dataHash);
        // The JSON text is sent as UTF-8 bytes, and giving WWW post data makes it send a POST. The
        // body looks like {"uid":...,"token":...,"mtype":"3"}.
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        var www = new WWW(Common.server_ip + PhpConst.GET_MAILS, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed while this
            // loop runs and every old row is removed, while the rows built below are kept.
            for (int i = 0; i < scrollContent.childCount; ++i)
            {
                Destroy(scrollContent.GetChild(i).gameObject);
            }
            if(itemTemplete == null)
            {
                itemTemplete = (ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "mailpanelitem") as GameObject);
            }
            Loger.Log(www.text);
            var jd = JsonMapper.ToObject(www.text);
            // Rows are built only when result is the string "0". Any other result leaves the list
            // empty and shows no message.
            if (jd.Keys.Contains("result") && jd["result"].ToString() == "0")
            {
                foreach (JsonData item in jd["list"])
                {
                    var data = JsonMapper.ToObject<S2CMailList>(item.ToJson());
                    InitAnItem(data);
                }
            }
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, www.error);
        }
        UIManager.ins.HideLoading();
    }
        
	public void InitAnItem(S2CMailList data)
	{
        var go = GameObject.Instantiate(itemTemplete, scrollContent);
        go.transform.Find("Text_Content").GetComponent<Text>().text = data.mtext;
        go.transform.Find("Text_Time").GetComponent<Text>().text = data.mdatetime;
        Button btn = go.transform.Find("Button").GetComponent<Button>();
        // A mail with mstatus above zero or an empty addtion gets the delete sprite, and
        // OnItemClicked repeats this exact test, so the two must change together. For example,
        // mstatus 0 with a non-empty addtion keeps the prefab's sprite, and a click claims the
        // reward.
        if (data.mstatus > 0 || data.addtion.ToString().Length < 1)
        {
            Sprite sprite = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "btn_delete") as Sprite;
            btn.GetComponent<Image>().sprite = sprite;
        }
        // The lambda captures this row's data, so each button acts on its own mail.
        UnityAction buttonCallback = () => { OnItemClicked(data); ButtonEffect.PlayBtnVoiceOnMainCamera(); };
        btn.onClick.AddListener(buttonCallback);
    }

    public void OnItemClicked(S2CMailList data)
    {
        if (data.mstatus > 0 || data.addtion.ToString().Length < 1)
        {
            // The id is wrapped as a one-element list string and sent as mids: mid 17 becomes
            // "[17]".
            StartCoroutine(DeleteMailCo("[" + data.mid + "]"));
        }
        else
        {
            StartCoroutine(GetMailRewardCo(data.mid));
        }
    }

    IEnumerator DeleteMailCo(string mid)
    {
        var dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("mtype",  "3");
        dataHash.Add("mids", mid);
        var json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        var www = new WWW(Common.server_ip + PhpConst.DELETE_MAILS, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            var jd = JsonMapper.ToObject(www.text);
            // A msg is shown only when result is "0" and msg is non-empty. The list is reloaded in
            // either case once the request itself succeeded.
            if (jd.Keys.Contains("result") && jd["result"].ToString() == "0")
            {
                var msg = jd["msg"].ToString();
                if (msg.Length > 0)
                {
                    EC.dispatch(EventList.LOBBY_SHOW_MSG, msg);
                }
            }
            StartCoroutine(GetMailsCo("3"));
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, www.error);
        }
    }
    IEnumerator GetMailRewardCo(string mid)
    {
        var dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("mtype", "3");
        dataHash.Add("mid", mid);
        var json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        var www = new WWW(Common.server_ip + PhpConst.GET_MAILS_REWARD, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (itemTemplete == null)
            {
                itemTemplete = (ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "mailpanelitem") as GameObject);
            }
            Loger.Log(www.text);
            var jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("msg"))
            {
                var msg = jd["msg"].ToString();
                if (msg.Length > 0)
                {
                    EC.dispatch(EventList.LOBBY_SHOW_MSG, msg);
                }
            }
            if (jd.Keys.Contains("gem"))
            {
                // Gem count and prop data are replaced from the reply only when their keys are
                // present, and this happens before the list reload.
                RoleManager.ins.roleInfo.gem = int.Parse(jd["gem"].ToString());
            }
            if (jd.Keys.Contains("prop"))
            {
                RoleManager.ins.roleInfo.prop = JsonHelper.Decode<PropData>(jd["prop"].ToJson());
            }
            StartCoroutine(GetMailsCo("3"));
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, www.error);
        }
    }

    public void OnBtnCloseClicled()
    {
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
