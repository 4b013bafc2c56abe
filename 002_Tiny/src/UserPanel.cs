/*
 * Manages the head-icon UI for one table seat. It is a plain class that creates and drives scene
 * objects rather than being a component. The constructor stores the seat and player data.
 * OnEnterRoom creates or reuses the HeadIcon prefab under the canvas's HeadIcon node, lays it out
 * for the seat, and restores the name, coin, avatar, XuanQue, MaiMa and offline markers from that
 * data. Most later methods toggle children found during OnEnterRoom, so they expect it to have
 * run. Floating texts and the ready label go under the canvas's GangJieSuanText node at the seat's
 * gangMoneyPos entry. OnUserExit destroys the head icon, the XuanQue icon and the ready label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserPanel
{
    /// <summary>
    /// OnEnterRoom indexes this with (int)seatType, so the seat value must be 0 to 3.
    /// </summary>
    static Vector3[] HeadIconPos = new Vector3[4] {
        new Vector3(62, 250, 0),
        new Vector3(-62, 80, 0),
        new Vector3(780f, -100f),
        new Vector3(62, 80, 0),
    };

    /// <summary>
    /// RefreshCoinNum rereads Coin from this object, so it shows whatever value the object holds at
    /// that moment.
    /// </summary>
    protobean.ProTablePlayerInfo gameData;

    GameObject headIcon;
    GameObject xuanQueIcon;
    GameObject iconEffect;
    GameObject yuYingPanel;
    Image readyLabel;
    public HeadFaceIcon heafFaceIcon;
    /// <summary>
    /// OnEnterRoom creates the headchatitem object only when ABManager already holds this bundle
    /// key.
    /// </summary>
    string menuABPath = UIConst.ROOM_MENT_RES_URL + ".assetbundle";

    /// <summary>
    /// Set in OnEnterRoom. Until then, OnOffline and OnOnline do nothing.
    /// </summary>
    GameObject offlineObject;

    /// <summary>
    /// Start position of the XuanQue animation for each seat. PlayXuanQueAnim moves the icon back
    /// from here to where it was.
    /// </summary>
    static Vector2[] XuanQueIconPos = new Vector2[4] {
        new Vector2(836, 118),
        new Vector2(-600, -60),
        new Vector2(-736f, -240),
        new Vector2(600, -60)
    };

    /// <summary>
    /// Per-seat anchor for the ready label, the gang amount and the end tips. The ready label sits
    /// 100 units lower, so seat index 1 gives (430, 60).
    /// </summary>
    public static Vector2[] gangMoneyPos = new Vector2[]
    {
        new Vector2(0, -120),
        new Vector2(430, 160),
        new Vector2(0, 400),
        new Vector2(-430, 160)
    };
    public SeatType seatType;

    public UserPanel(SeatType seat, protobean.ProTablePlayerInfo _gameData)
    {
        this.seatType = seat;
        this.gameData = _gameData;
    }

    public void OnEnterRoom()
    {
        // A head icon kept from an earlier call is reused, and the layout below is applied to it
        // again.
        if (headIcon == null)
        {
            headIcon = Object.Instantiate(Resources.Load("Prefabs/Room/HeadIcon", typeof(GameObject))) as GameObject;
        }
		// worldPositionStays is false, so the prefab's local layout is kept relative to the new
		// parent.
		headIcon.transform.SetParent(RoomGameController.instance.canvas.transform.Find("HeadIcon"), false);
        ButtonEffect bt = headIcon.GetComponent<ButtonEffect>();
        // ButtonEffect is added only when it is missing, so it does not stack on reused icons.
        if (bt == null)
        {
            headIcon.AddComponent<ButtonEffect>();
        }
        GameObject menuIconPrefab = null;
        // Without the bundle, menuIconPrefab stays null and heafFaceIcon stays unset, so the seat
        // blocks below check for null.
        if (ABManager.ins.ContainKey(menuABPath))
        {
            menuIconPrefab = ABManager.ins.LoadInstantiatePrefab(menuABPath, "headchatitem");
            menuIconPrefab.transform.SetParent(headIcon.transform);
            heafFaceIcon = menuIconPrefab.AddComponent<HeadFaceIcon>();
            heafFaceIcon.sex = gameData.Sex;
        }
        yuYingPanel = headIcon.transform.Find("Image_YuYing").gameObject;

        // Each seat anchors the icon to a different screen edge: seat 1 bottom-left, seat 2
        // right-middle, seat 3 top-centre and seat 4 left-middle. Seats 2 and 3 also right-align
        // the name and move the MaiMa label and the voice bubble.
        if (seatType == SeatType.Seat_1)
        {
            headIcon.GetComponent<RectTransform>().anchorMax = Vector2.zero;
            headIcon.GetComponent<RectTransform>().anchorMin = Vector2.zero;
            if (menuIconPrefab != null)
            {
                menuIconPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(134, 230, 0);
            }
        }
        else if (seatType == SeatType.Seat_2)
        {
            headIcon.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 0.5f);
            headIcon.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 0.5f);
            headIcon.transform.Find("Image_MaiMa").GetComponent<RectTransform>().anchoredPosition = new Vector2(-38, 50);
            headIcon.transform.Find("Text_Name").GetComponent<Text>().alignment = TextAnchor.UpperRight;
            if (menuIconPrefab != null)
            {
                menuIconPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(-557, 135, 0);
                menuIconPrefab.transform.Find("icon").GetComponent<RectTransform>().anchoredPosition = new Vector2(277, -43);
            }
            yuYingPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-170, 0);
            yuYingPanel.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Room/img_left_bg");
        }
        else if (seatType == SeatType.Seat_3)
        {
            headIcon.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1f);
            headIcon.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1f);
            headIcon.transform.Find("Image_MaiMa").GetComponent<RectTransform>().anchoredPosition = new Vector2(-38, 50);
            headIcon.transform.Find("Text_Name").GetComponent<Text>().alignment = TextAnchor.UpperRight;
            if (menuIconPrefab != null)
            {
                menuIconPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(-557, 50, 0);
                menuIconPrefab.transform.Find("icon").GetComponent<RectTransform>().anchoredPosition = new Vector2(277, -43);
            }
            yuYingPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-170, 0);
            yuYingPanel.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Room/img_left_bg");
        }
        else if (seatType == SeatType.Seat_4)
        {
            headIcon.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
            headIcon.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
            if (menuIconPrefab != null)
            {
                menuIconPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(134, 150, 0);
            }
        }

        // Rotation and scale are reset after reparenting before the seat's HeadIconPos entry is
        // applied.
        headIcon.transform.localRotation = Quaternion.identity;
        headIcon.transform.localScale = Vector3.one;
        headIcon.GetComponent<RectTransform>().anchoredPosition = HeadIconPos[(int)seatType];
        Text text_name = headIcon.transform.Find("Text_Name").GetComponent<Text>();
        text_name.text = gameData.Name;
        Text text_coin = headIcon.transform.Find("Text_Coin").GetComponent<Text>();
        text_coin.text = gameData.Coin.ToString();

        headIcon.GetComponent<Button>().onClick.AddListener(OnBtnHeadIconClicked);
        // URLs of two characters or fewer are skipped, so an empty PicUrl starts no download.
        if (gameData.PicUrl.Length > 2)
        {
            AsyncImageDownload.Instance.SetAsyncImage(gameData.PicUrl, headIcon.transform.Find("Image_Head").GetComponent<Image>());
        }

        // These checks restore state for a player who is already mid-game: a positive CheckType, a
        // positive BuyHorseCardIndex and a positive IsOffline each show their marker.
        if (gameData.CheckType > 0)
        {
            ShowXuanQueType(gameData.CheckType);
        }

        if (gameData.BuyHorseCardIndex > 0)
        {
            ShowMaiMaLabel();
        }
        
        iconEffect = headIcon.transform.Find("Eff_HeadIcon").gameObject;
        
        // The child name contains a space, and Find needs the exact name.
        offlineObject = headIcon.transform.Find("Text_ Offline").gameObject;
        if (gameData.IsOffline > 0)
        {
            OnOffline();

        }

    }



    public void OnUserExit()
    {
        // The cleared references make ShowXuanQueType and RefreshCoinNum return early, and let the
        // next OnEnterRoom create a fresh prefab. iconEffect, yuYingPanel and offlineObject are
        // not cleared, but destroyed Unity objects compare equal to null, so their checks still
        // skip them.
        Object.Destroy(headIcon);
        headIcon = null;
        Object.Destroy(xuanQueIcon);
        xuanQueIcon = null;
        if(readyLabel != null)
        {
            Object.Destroy(readyLabel.gameObject);
            readyLabel = null;
        }
    }



    public void ShowXuanQueType(int queType)
    {
        if (headIcon == null)
            return;
        xuanQueIcon = headIcon.transform.Find("Image_XuanQue").gameObject;
        // The sprite path comes from the type. For example, queType 2 loads Textures/Room/tips_2.
        xuanQueIcon.GetComponent<Image>().sprite = Resources.Load(string.Format("Textures/Room/tips_{0}", queType), typeof(Sprite)) as Sprite;
        xuanQueIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -24);
        // Seats 2 and 3 anchor the icon to the head icon's top-left corner instead of the prefab's
        // default anchor.
        if (seatType == SeatType.Seat_2 || seatType == SeatType.Seat_3)
        {
            xuanQueIcon.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
            xuanQueIcon.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
            xuanQueIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -24);
        }
        
        xuanQueIcon.SetActive(true);
    }

    /// <summary>
    /// xuanQueIcon is only set by ShowXuanQueType, so that must run first. The icon's current spot
    /// is saved, then the icon jumps to the seat's start point at zero scale. It grows to 3x in 0.2
    /// s, shrinks to 1x between 0.2 s and 0.4 s, and slides back to the saved spot from 0.3 s.
    /// </summary>
    public void PlayXuanQueAnim()
    {
        if (headIcon == null)
            return;
        Vector3 vect = xuanQueIcon.GetComponent<RectTransform>().localPosition;
        xuanQueIcon.GetComponent<RectTransform>().anchoredPosition = XuanQueIconPos[(int)seatType];
        xuanQueIcon.transform.localScale = Vector3.zero;

        iTween.ScaleTo(xuanQueIcon, iTween.Hash("scale", new Vector3(3, 3, 1), "easetype", iTween.EaseType.easeOutBack, "time", 0.2f));
        iTween.ScaleTo(xuanQueIcon, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeInOutExpo, "time", 0.2f, "delay", 0.2f));
        iTween.MoveTo(xuanQueIcon, iTween.Hash("x", vect.x, "y", vect.y, "time", 0.2f, "delay", 0.3f, "islocal", true));
    }

    public void HideXuanQueType()
    {
        if (xuanQueIcon != null)
        {
            xuanQueIcon.SetActive(false);
        }

    }

    /// <summary>
    /// This dereferences headIcon without a check, so OnEnterRoom must have run.
    /// </summary>
    public void ShowMaiMaLabel()
    {
        headIcon.transform.Find("Image_MaiMa").gameObject.SetActive(true);
    }

    public void HideMaiMaLabel()
    {
        headIcon.transform.Find("Image_MaiMa").gameObject.SetActive(false);
    }

    public void ShowReadyLabel()
    {
        // The label is created once and reused through SetActive. Its size comes from the sprite
        // via SetNativeSize.
        if (readyLabel == null)
        {
            GameObject readyLabelGo = new GameObject("Image_ReadyLabel");
            readyLabelGo.transform.SetParent(RoomGameController.instance.canvas.transform.Find("GangJieSuanText"));
            readyLabel = readyLabelGo.AddComponent<Image>();
            readyLabelGo.GetComponent<RectTransform>().anchoredPosition = gangMoneyPos[(int)seatType] - new Vector2(0, 100);
            readyLabel.sprite = Resources.Load<Sprite>("Textures/Room/img_ready");
            readyLabel.SetNativeSize();
        }
        else
        {
            readyLabel.gameObject.SetActive(true);
        }
    }

    public void HideReadyLabel()
    {
        if (readyLabel != null)
        {
            readyLabel.gameObject.SetActive(false);
        }
    }

    public void ShowIconEffect()
    {
        if (iconEffect != null)
        {
            iconEffect.SetActive(true);
        }
    }

    public void HideIconEffect()
    {
        if (iconEffect != null)
        {
            iconEffect.SetActive(false);
        }
    }

    public void ShowYuYingIcon(int seconds)
    {
        if (yuYingPanel != null)
        {
            yuYingPanel.SetActive(true);
            // The timer is registered under the name HideYuYingIcon, and HideYuYingIcon removes it
            // by that name. An early hide therefore also drops the pending timer.
            TimerManager.ins.AddTimer(this, "HideYuYingIcon", seconds, HideYuYingIcon);
        }
    }

    public void HideYuYingIcon()
    {
        if (yuYingPanel != null)
        {
            yuYingPanel.SetActive(false);
            TimerManager.ins.RemoveTimer("HideYuYingIcon");
        }
    }

    /// <summary>
    /// Each call creates a separate text that destroys itself after 1.2 s. isAbove0 false uses the
    /// jiesuan_1_1 font and true uses jiesuan_2_1. The coin label is refreshed afterwards.
    /// </summary>
    public void ShowGangJieSuanText(string num, bool isAbove0 = true)
    {
        GameObject gangTextGameObj = new GameObject("GangText");
        gangTextGameObj.transform.SetParent(RoomGameController.instance.canvas.transform.Find("GangJieSuanText"));
        Text gangText = gangTextGameObj.AddComponent<Text>();
        gangText.text = num;
        gangText.alignment = TextAnchor.MiddleCenter;
        if (!isAbove0)
        {
            gangText.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_1_1") as Font;
        }
        else
        {
            gangText.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_2_1") as Font;
        }
        gangTextGameObj.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
        gangTextGameObj.GetComponent<RectTransform>().anchoredPosition = gangMoneyPos[(int)seatType] - new Vector2(100, 0);
        Vector3 aimPos = gangTextGameObj.transform.position;
        gangTextGameObj.GetComponent<RectTransform>().anchoredPosition = gangMoneyPos[(int)seatType];
        Object.Destroy(gangTextGameObj, 1.2f);
        RefreshCoinNum();
    }

    /// <summary>
    /// Adds at most one line for each of the type codes 6, 7 and 8, and only when that entry's chip
    /// is negative. For example, types [6, 6, 8] with chips [-2, -1, 5] make one line: the second 6
    /// is skipped by its flag and the 8 has a positive chip. With no lines, the object is destroyed
    /// and nothing is shown.
    /// </summary>
    public void ShowEndInfoTip(protobean.ProOtherWinLoss data)
    {
        GameObject endTipGameObj = new GameObject("EndInfo");
        int resultCount = 0;
        bool daHu = false;
        bool xiaoHu = false;
        bool yiDian = false;
        for (int i = 0; i < data.WinLossTypeList.Count; i++)
        {
            if (data.WinLossTypeList[i] == 6 && !daHu && data.WinLossChipList[i] < 0)
            {
                daHu = true;
                GameObject daHuGO = new GameObject("GangText");
                daHuGO.transform.SetParent(endTipGameObj.transform);
                Text daHuTex = daHuGO.AddComponent<Text>();
                daHuTex.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_sub_1") as Font;
                daHuTex.text = "c";
                daHuGO.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 70);
                resultCount++;
            }
            else if (data.WinLossTypeList[i] == 7 && !xiaoHu && data.WinLossChipList[i] < 0)
            {
                xiaoHu = true;
                GameObject xiaoHuGo = new GameObject("GangText");
                xiaoHuGo.transform.SetParent(endTipGameObj.transform);
                Text xiaoHuTex = xiaoHuGo.AddComponent<Text>();
                xiaoHuTex.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_sub_1") as Font;
                xiaoHuTex.text = "b";
                xiaoHuGo.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 70);
                resultCount++;
            }
            else if (data.WinLossTypeList[i] == 8 && !yiDian && data.WinLossChipList[i] < 0)
            {
                yiDian = true;
                GameObject yiDianGO = new GameObject("GangText");
                yiDianGO.transform.SetParent(endTipGameObj.transform);
                Text yiDianTex = yiDianGO.AddComponent<Text>();
                yiDianTex.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_sub_1") as Font;
                yiDianTex.text = "a";
                yiDianGO.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 70);
                resultCount++;
            }
        }

        if (resultCount < 1)
        {
            Object.Destroy(endTipGameObj);
            return;
        }

        // Child size control is off, so each line keeps its 160x70 size and is only stacked
        // vertically.
        VerticalLayoutGroup vlg = endTipGameObj.AddComponent<VerticalLayoutGroup>();
        vlg.childControlWidth = false;
        vlg.childForceExpandWidth = false;
        vlg.childControlHeight = false;
        vlg.childForceExpandHeight = false;

        endTipGameObj.transform.SetParent(RoomGameController.instance.canvas.transform.Find("GangJieSuanText"));
        endTipGameObj.transform.localScale = Vector3.one;
        endTipGameObj.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 100);
        // The tip is placed 100 units left to read a world position, then moved to its final spot.
        // MoveFrom then slides it from that position over 0.5 s, and it is destroyed at 1.8 s.
        endTipGameObj.GetComponent<RectTransform>().anchoredPosition = gangMoneyPos[(int)seatType] - new Vector2(100, 0);
        Vector3 aimPos = endTipGameObj.transform.position;
        endTipGameObj.GetComponent<RectTransform>().anchoredPosition = gangMoneyPos[(int)seatType];
        iTween.MoveFrom(endTipGameObj, iTween.Hash("position", aimPos, "easetype", iTween.EaseType.easeOutQuart, "time", 0.5f));
        Object.Destroy(endTipGameObj, 1.8f);
    }

    public void RefreshCoinNum()
    {
        if (headIcon != null)
        {
            Text text_coin = headIcon.transform.Find("Text_Coin").GetComponent<Text>();
            text_coin.text = gameData.Coin.ToString();
        }
    }


    /// <summary>
    /// Requests profile info for this seat's uid and plays the click sound.
    /// </summary>
    public void OnBtnHeadIconClicked()
    {
        LobbyDataLogic.Instance.RequestRoleInfoAndShowPanel(gameData.Uid);
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
    /// <summary>
    /// Between games, this hides the XuanQue icon and the MaiMa label and rereads the coin value.
    /// </summary>
    public void ResetGameTable()
    {
        HideXuanQueType();
        HideMaiMaLabel();
        RefreshCoinNum();
    }

    public void OnOffline()
    {
        if (offlineObject != null)
        {
            offlineObject.SetActive(true);
        }
    }

    public void OnOnline()
    {
        if (offlineObject != null)
        {
            offlineObject.SetActive(false);
        }
    }
}
