/*
 * Shows system announcements. Start wires the close button, finds the scroll content container and
 * loads a row template from the panel's own bundle, then starts a coroutine that posts the
 * player's uid and token to the server as JSON. Each entry of the returned list becomes a cloned
 * row with its title and content filled in and its height fitted to the text. A loading indicator
 * covers the request and is hidden when the request ends, whether it succeeded or failed.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnnouncePanelCtrl : BaseView
{
  public Button btnClose;
  public Button btnOK;

  Transform parent;
  GameObject template;

  public override void Start()
    {
    base.Start();
    
    btnClose = GetButton("Image_BG/Button_Close", OnBtnCloseClicked, true);
    parent = transform.Find("Image_BG/Scroll View/Viewport/Content");
    // uiData is set by UIManager.CreateUI before Start runs, and the template must exist before
    // the coroutine clones rows from it.
    template = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "announce_item") as GameObject;

    StartCoroutine(GetAnnounceMsg());
  }

  public void OnBtnCloseClicked()
  {
    OnDestroy();

    ButtonEffect.PlayBtnVoiceOnMainCamera();
  }

  public override void OnData(object data)
  {

  }

  public override void OnDestroy()
  {
    base.OnDestroy();
  }

  IEnumerator GetAnnounceMsg()
  {
    UIManager.ins.ShowLoading(transform);
    Dictionary<string, string> dataHash = new Dictionary<string, string>();
    dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
    dataHash.Add("token", RoleManager.ins.roleInfo.token);
    dataHash.Add("type", "0");//0:系统公告  1:好友消息
    string json = LitJson.JsonMapper.ToJson(dataHash);
    // Passing a byte body makes WWW send a POST whose body is this UTF-8 JSON.
    byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
    WWW www = new WWW(Common.server_ip + PhpConst.GET_ANNOUNCE_MSG, postBytes);
    yield return www;
    if (string.IsNullOrEmpty(www.error))
    {
      Loger.Log(www.text);
      JsonData jd = JsonMapper.ToObject(www.text);
      // Rows are added only when result is "0" and a list is present; any other reply leaves the
      // panel empty, but the indicator is still hidden.
      if (jd.Keys.Contains("result"))
      {
        if (jd["result"].ToString() == "0")
        {
          if (jd.Keys.Contains("list"))
          {
            foreach (JsonData jdItem in jd["list"])
            {
              GameObject go = Instantiate(template, parent);
              go.transform.Find("Text_Title").GetComponent<Text>().text = jdItem["title"].ToString();
              Text text = go.transform.Find("Text_Content").GetComponent<Text>();
              text.text = jdItem["content"].ToString();
              // The layout is rebuilt first, so sizeDelta.y reflects the new text rather than the
              // template's. Example: content 240 high gives minHeight 106 + 240 = 346.
              LayoutRebuilder.ForceRebuildLayoutImmediate(text.GetComponent<RectTransform>());
              go.GetComponent<LayoutElement>().minHeight = 106 + text.GetComponent<RectTransform>().sizeDelta.y;
            }

          }
        }
      }

    }
    else
    {
      Loger.Log(www.error);
    }
    UIManager.ins.HideLoading();
  }
}
