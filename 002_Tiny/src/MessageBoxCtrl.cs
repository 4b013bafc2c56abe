/*
 * Runs the chat box. It lists messages held in LobbyDataLogic.Instance.messageDataList, filtered
 * by the selected tab, and sends typed text through LobbyDataLogic.Instance.SendChat. Start wires
 * the controls, loads the row prefab, subscribes AddATextItem and RefreshLaBa to events, then
 * builds the list with RefreshContent. RefreshContent rebuilds every row for the current tab, and
 * AddATextItem appends one row per REFRESH_MESSAGE_BOX_CONTENT event. Both stack rows using the
 * shared contentYPos: a refresh resets it and each added row lowers it. OnDestroy removes both
 * event listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using LitJson;
using System;

class MessageBoxCtrl : BaseView
{
    /// <summary>
    /// Tab values: ALL shows every message, SYSTEM shows every message whose type is not 3, and
    /// PLAYER shows only type 3.
    /// </summary>
    private const int CHAT_CONTENTTYPE_ALL = 1;
    private const int CHAT_CONTENTTYPE_SYSTEM = 2;
    private const int CHAT_CONTENTTYPE_PLAYER = 3;
    private Button closeBtn;
    private Button sendBtn;
    private InputField inputField;
    private Toggle toggleAll;
    private Toggle toggleSystem;
    private Toggle togglePlayer;
    private Transform scrollContent;
    private ScrollRect scrollRect;
    private GameObject itemTemplate;
    /// <summary>
    /// Tab currently shown. The filters in RefreshContent and AddATextItem read it.
    /// </summary>
    private int contentType = CHAT_CONTENTTYPE_ALL;
    /// <summary>
    /// Y position for the next row, measured from the content top. It is zero or negative and is
    /// lowered by each row's height, so rows of height 30 land at 0, -30, -60.
    /// </summary>
    private float contentYPos = 0;
    public override void Start()
    {
        closeBtn = GetButton("Image_Bg/Button_Close", OnCloseBtnClicked);
        sendBtn = GetButton("Image_Bg/Button_Send", OnSendBtnClicked);
        inputField = GetInputField("Image_Bg/InputField");
        scrollContent = transform.Find("Image_Bg/Scroll View/Viewport/Content");
        scrollRect = transform.Find("Image_Bg/Scroll View").GetComponent<ScrollRect>();
        toggleAll = transform.Find("Image_Bg/ToggleGroup/Toggle_All").GetComponent<Toggle>();
        toggleAll.onValueChanged.AddListener(OnToggleAllValueChanged);
        toggleSystem = transform.Find("Image_Bg/ToggleGroup/Toggle_System").GetComponent<Toggle>();
        toggleSystem.onValueChanged.AddListener(OnToggleSystemValueChanged);
        togglePlayer = transform.Find("Image_Bg/ToggleGroup/Toggle_Player").GetComponent<Toggle>();
        togglePlayer.onValueChanged.AddListener(OnTogglePlayerValueChanged);
        itemTemplate = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "messageboxitem1") as GameObject;
        contentType = CHAT_CONTENTTYPE_ALL;
        // The send button text shows roleInfo.prop.prop_7 in brackets, so 5 becomes "(5)".
        // RefreshLaBa rewrites it when REFRESH_LABA fires.
        sendBtn.transform.Find("Text").GetComponent<Text>().text = string.Format("({0:D})", RoleManager.ins.roleInfo.prop.prop_7);
        EC.AddListener(EventList.REFRESH_MESSAGE_BOX_CONTENT, AddATextItem);
        EC.AddListener(EventList.REFRESH_LABA, RefreshLaBa);
        RefreshContent();
    }
    public void OnCloseBtnClicked()
    {
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public void OnSendBtnClicked()
    {
        var msg = inputField.text;
        Loger.Log(msg);
        LobbyDataLogic.Instance.SendChat(msg);
        // The input is cleared right after the text is handed to SendChat. Rows are added by
        // AddATextItem when REFRESH_MESSAGE_BOX_CONTENT fires, not here.
        inputField.text = "";
    }
    public void OnToggleAllValueChanged(bool isOn)
    {
        // A call with false, such as for a tab being turned off, is ignored, so the list is
        // rebuilt only for the tab that turns on.
        if(!isOn)
        {
            return;
        }
        contentType = CHAT_CONTENTTYPE_ALL;
        RefreshContent();
    }
    public void OnToggleSystemValueChanged(bool isOn)
    {
        if (!isOn)
        {
            return;
        }
        contentType = CHAT_CONTENTTYPE_SYSTEM;
        RefreshContent();
    }
    public void OnTogglePlayerValueChanged(bool isOn)
    {
        if (!isOn)
        {
            return;
        }
        contentType = CHAT_CONTENTTYPE_PLAYER;
        RefreshContent();
    }
    public void RefreshContent()
    {
        // Resetting the running position here means rows stacked after this refresh start from the
        // top again.
        contentYPos = 0;
        //clean scrollcontent
        for (int i = 0; i < scrollContent.childCount; ++i)
        {
            Destroy(scrollContent.GetChild(i).gameObject);
        }
        for (int i = 0; i < LobbyDataLogic.Instance.messageDataList.Count; ++i)
        {
            // With the Player tab, a type 2 message is skipped. With the System tab, a type 1
            // message is shown and a type 3 message is skipped. The All tab skips nothing.
            // AddATextItem uses the same test.
            if ((contentType == CHAT_CONTENTTYPE_PLAYER && LobbyDataLogic.Instance.messageDataList[i].type != contentType) 
                 || (contentType == CHAT_CONTENTTYPE_SYSTEM && LobbyDataLogic.Instance.messageDataList[i].type == CHAT_CONTENTTYPE_PLAYER))
            {
                continue;
            }
            GameObject go = GameObject.Instantiate(itemTemplate, scrollContent);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, contentYPos);
            if (LobbyDataLogic.Instance.messageDataList[i].type == CHAT_CONTENTTYPE_PLAYER)
            {
                go.GetComponent<Text>().text = string.Format("【{0}】:", LobbyDataLogic.Instance.messageDataList[i].extend) + LobbyDataLogic.Instance.messageDataList[i].msg;
                // Player rows show the sender from extend in brackets, in a teal colour. Other
                // rows use the fixed system prefix in the prefab's colour.
                go.GetComponent<Text>().color = new Color(0, 154f / 255, 145f / 255);
            }
            else
            {
                go.GetComponent<Text>().text = "【系统】:" + LobbyDataLogic.Instance.messageDataList[i].msg;
            }
            // Each row is placed one row's height lower, as AddATextItem does. Rows added
            // after a refresh are stacked from this running value.
            contentYPos -= go.GetComponent<RectTransform>().sizeDelta.y;
        }
        // Zero puts the scroll view at its bottom, so the newest message is visible.
        scrollRect.verticalNormalizedPosition = 0;
    }
    public void RefreshLaBa()
    {
        sendBtn.transform.Find("Text").GetComponent<Text>().text = string.Format("({0:D})", RoleManager.ins.roleInfo.prop.prop_7);
    }
    public void AddATextItem(System.Object o)
    {
        // The event payload is read as a MessageDataInfo, and the same filter as RefreshContent
        // decides whether it shows under the current tab.
        LobbyDataLogic.MessageDataInfo data = o as LobbyDataLogic.MessageDataInfo;
        if ((contentType == CHAT_CONTENTTYPE_PLAYER && data.type != contentType)
                 || (contentType == CHAT_CONTENTTYPE_SYSTEM && data.type == CHAT_CONTENTTYPE_PLAYER))
        {
            return;
        }
        GameObject go = GameObject.Instantiate(itemTemplate, scrollContent);
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, contentYPos);
        if (data.type == CHAT_CONTENTTYPE_PLAYER)
        {
            go.GetComponent<Text>().text = string.Format("【{0}】:", data.extend) + data.msg;
            go.GetComponent<Text>().color = new Color(0, 154f / 255, 145f / 255);
        }
        else
        {
            go.GetComponent<Text>().text = "【系统】:" + data.msg;
        }
        contentYPos -= go.GetComponent<RectTransform>().sizeDelta.y;
        scrollRect.verticalNormalizedPosition = 0;
        // The bottom is set again after a short delay, once the layout has been rebuilt and the
        // content size includes the new row.
        StartCoroutine(ScrollViewToBottom());
    }
    IEnumerator ScrollViewToBottom()
    {
        // Waiting 0.1 seconds lets the new row join a layout pass. The forced rebuild then updates
        // the content's size before the scroll position is set.
        yield return new WaitForSeconds(0.1f);
        if (scrollContent != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollContent.GetComponent<RectTransform>());
        }
        scrollRect.verticalNormalizedPosition = 0;
    }
    public override void OnDestroy()
    {
        // Both subscriptions made in Start are dropped here, so a closed panel no longer reacts to
        // chat or LaBa events.
        EC.RemoveListener(EventList.REFRESH_MESSAGE_BOX_CONTENT);
        EC.RemoveListener(EventList.REFRESH_LABA);
        base.OnDestroy();
    }
}
