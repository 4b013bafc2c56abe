/*
 * Shows one battle-record row. Start looks up the four head images, the score and time texts and
 * the delete button, then InitData fills them from the S2CZhanji passed in earlier through
 * SetZhanji. Clicking the row requests the record's round details and opens the LiuShui view with
 * the parsed lists. The delete button opens a confirmation popup whose confirm action posts a
 * delete request. On success the row destroys itself, and any server message or network error is
 * sent as a lobby message event.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class ZhanjiItem : BaseView
{
    /// <summary>
    /// Four slots, found at heads/head1 through heads/head4.
    /// </summary>
    Image[] heads;
    Image typeLabe;

    S2CZhanji zj;
    Text timeText;
    Text jiaFen;
    Button btnDelete;

    /// <summary>
    /// The lookups must run before InitData, which writes into them, and SetZhanji must be called
    /// before Start for the record to appear.
    /// </summary>
    public override void Start()
    {
        base.Start();
        typeLabe = GetImage("typelabel");
        heads = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            heads[i] = GetImage("heads/head" + (i + 1));
        }
        timeText = GetText("timetxt");
        jiaFen = GetText("jiafen");
        btnDelete = GetButton("buttonclose", OnBtnDeleteClicked, true, true);
        InitData();
    }

    void InitData()
    {
        // With no record the prefab's defaults stay, but the click listener is still added; a
        // click then does nothing, because ShowDetailLiuShui checks zj.
        if (zj != null)
        {
            StartCoroutine(LoadHeads(zj.icon));
            jiaFen.text = zj.num.ToString();

            // Zero and positive scores use the jiesuan_2_1 font, and negative scores use
            // jiesuan_1_1.
            if (zj.num >= 0)
            {
                jiaFen.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_2_1") as Font;
            }
            else
            {
                jiaFen.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_1_1") as Font;
            }

            this.timeText.text = zj.decordTime;

            // roomType 2 shows the "bleed" label, and any other value shows "blood".
            if (zj.roomType == 2) 
            {
                ABManager.ins.SetModuleIcon(typeLabe, uiData.shortAssetbundle, "bleed");
            }
            else
            {
                ABManager.ins.SetModuleIcon(typeLabe, uiData.shortAssetbundle, "blood");
            }

        }

        // Reuses the row's Button if it has one, else adds one; each call adds another listener.
        var btn = this.gameObject.GetComponent<Button>();
        if (btn == null)
            btn = this.gameObject.AddComponent<Button>();
        btn.onClick.AddListener(() => 
        {
            ShowDetailLiuShui(this.gameObject);
        });
    }

    /// <summary>
    /// Waits one second first. Then it reads one URL per head slot, so headsurl needs at least four
    /// entries. Entries that are null or empty are skipped.
    /// </summary>
    IEnumerator LoadHeads(string[] headsurl)
    {
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < heads.Length; i++)
        {
            if (string.IsNullOrEmpty(headsurl[i]))
                continue;

            // "1" and "2" pick the built-in sprites player_1 and player_2. Any other value is
            // treated as an image URL and downloaded asynchronously.
            if (headsurl[i] == "1" || headsurl[i] == "2")
            {
                ABManager.ins.SetModuleIcon(heads[i], UIConst.COMMON_RES, "player_" + headsurl[i]);
            }else
            {
                AsyncImageDownload.Instance.SetAsyncImage(headsurl[i], heads[i]);
            }
            
        }
    }

    void ShowDetailLiuShui(GameObject source)
    {
        if (this.zj != null)
        {
            StartCoroutine(RequestLiuShui());
        }
    }

    IEnumerator RequestLiuShui()
    {
        // Posts the user's uid, token and this row's recordId; the request runs across frames via
        // yield.
        var postBytes = PhpInfoFactory.GetFightRecord(RoleManager.ins.roleInfo.uid, zj.recordId, RoleManager.ins.roleInfo.token);
        var www = new WWW(Common.server_ip + PhpConst.FIGHT_RECORD, postBytes);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            List<List<S2CLiuShui>> liushuiList = new List<List<S2CLiuShui>>();

            Loger.Log (www.text);

            // A "result" of "0" means the "list" field is an array of arrays. Each inner array
            // becomes one List<S2CLiuShui>, so [[a, b], [c]] yields two lists of 2 and 1 items.
            JsonData jd = JsonMapper.ToObject (www.text);
            if (jd.Keys.Contains ("result")) 
            {
                if (jd ["result"].ToString () == "0")
                {
                    JsonData jd1 = jd ["list"];
                    foreach (JsonData lsjd2 in jd1)
                    {
                        List<S2CLiuShui> li = new List<S2CLiuShui>();
                        foreach (JsonData jdls in lsjd2)
                        {
                            // Each element is serialized back to JSON and parsed by JsonUtility,
                            // then tagged with this record's recordId.
                            var item = JsonHelper.Decode<S2CLiuShui>(jdls.ToJson());
                            item.recordId = this.zj.recordId;
                            li.Add(item);
                        }
                        liushuiList.Add(li);   
                    }
                }
                else
                {
                    Loger.Log (jd ["msg"]);
                }

            } 

            // The view opens even when result is missing or nonzero, in which case it gets an
            // empty list.
            UIManager.ins.ShowUI (UIConst.ZHAN_JI_LIUSHUI_URL , "LiuShuiCtrl", liushuiList, null, true);

        }else
        {
            Loger.Log (www.error);
        }
    }


    public void SetZhanji(S2CZhanji _zj)
    {
        this.zj = _zj;
    }

    public void OnBtnDeleteClicked()
    {
        if (this.zj != null)
        {
            // Runs only on confirm: it serializes a one-element list of the recordId to a JSON
            // array string and starts the delete request.
            Action delAction = delegate 
            {
                var recordList = new List<string> ();
                recordList.Add (this.zj.recordId);
                var json = JsonMapper.ToJson(recordList);
                StartCoroutine(DelZhanJiItemCo(json));
            };

            Action noAction = delegate 
            {
            };

            // The popup is created under the UI layer and shows the confirm and cancel actions;
            // cancel does nothing.
            GameObject prefab = ABManager.ins.LoadPrefab(UIConst.POPWINDOWSMALLPANEL, "popwindowsmallpanel") as GameObject;
            GameObject go = Instantiate(prefab, UIManager.ins.uiLayer.transform);
            PopWindowSmallPanel ppwsp = go.GetComponent<PopWindowSmallPanel>();
            // The prefab is given a PopWindowSmallPanel when it has none of its own.
            if(ppwsp == null)
            {
                ppwsp = go.AddComponent<PopWindowSmallPanel>();
            }
            ppwsp.OnInitInfo("删除战绩将无法恢复，是否删除？",delAction,"确定",noAction,"取消","提示");   
        }
    }

    /// <summary>
    /// The parameter holds the JSON array string built in OnBtnDeleteClicked, so the body's
    /// recordId field is that string rather than a nested array.
    /// </summary>
    IEnumerator DelZhanJiItemCo(string recordId)
    {
        var dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("delAll", "false");
        dataHash.Add("recordId", recordId);
        var json = JsonMapper.ToJson(dataHash);
        // The dictionary is sent as UTF-8 JSON with delAll set to "false", so the request targets
        // only the listed record.
        var postBytes = System.Text.Encoding.UTF8.GetBytes(json);

        var www = new WWW(Common.server_ip + PhpConst.DELETE_ZHANJI_RECORD, postBytes);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                // A "result" of "0" removes this row from the scene; otherwise the row stays.
                if (jd["result"].ToString() == "0")
                {
                    Destroy(this.gameObject);
                }
            }
            // The server's msg is shown whether or not the delete succeeded.
            if (jd.Keys.Contains("msg"))
            {
                EC.dispatch(EventList.LOBBY_SHOW_MSG, jd["msg"].ToString());
            }
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, www.error);
        }
    }


}
