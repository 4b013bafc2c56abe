/*
 * Shows a sliding list of S2CZhanji records passed in through OnData. Start builds one zhanjiitem
 * instance per record in the scroll content and slides the panel in. The shouhui button slides the
 * panel out and destroys it, and the help button opens PrivateRoomCtrl.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZhanjiCtrl : BaseView {

    private Button shouhui;
    private GameObject container;
    private Button helpBtn;
    private List<S2CZhanji> zhanjiList;
    public override void Start()
    {
        base.Start();
        helpBtn = GetButton("helpbtn", OnShowPrivateRoom);
        shouhui = GetButton("shouhui", OnShouHui);
        container = GetGameObject("ScrollView/Viewport/Content");
        InitData();

        // MoveFrom starts the panel at x = -540 and tweens it back to its placed position over 0.4
        // seconds.
        iTween.MoveFrom(gameObject, iTween.Hash("position", new Vector3(-540, 0, 0), "time", 0.4f));
    }

    private void AddBlack()
    {
        // Builds a black image at alpha 20 out of 255, sized 4000 by 2000 and placed first among
        // the children so it draws behind the rest of the panel.
        GameObject g = new GameObject("black");
        Image img = g.AddComponent<Image>();
        img.transform.SetParent(this.transform);
        img.transform.SetAsFirstSibling();
        img.rectTransform.sizeDelta = new Vector2(4000, 2000);
        img.color = new Color32(0, 0, 0, 20);
    }

	private void InitData()
    {
        // Null or empty data builds nothing, and the data must arrive through OnData before Start.
        if (zhanjiList != null && zhanjiList.Count > 0)
        {
            int start = -(150 * zhanjiList.Count / 2) - 35;

            int width = zhanjiList.Count * 150;
            RectTransform lastRect = null;
            for (int i = 0; i < zhanjiList.Count; i++)
            {
                GameObject g=ABManager.ins.LoadInstantiatePrefab(uiData.shortAssetbundle, "zhanjiitem");
                g.transform.SetParent(container.transform);
                ZhanjiItem item = g.AddComponent<ZhanjiItem>();
                item.SetZhanji(zhanjiList[i]);
                // uiData is assigned only after SetZhanji has already run.
                item.uiData = uiData;
            }
        }
    }

    public override void OnData(object data)
    {
        base.OnData(data);
        // Anything other than a List<S2CZhanji> becomes null here.
        zhanjiList = data as List<S2CZhanji>;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void OnShowPrivateRoom()
    {
        UIManager.ins.ShowUI(UIConst.PRIVATE_ROOM_URL, "PrivateRoomCtrl",null,null,true);
    }

    private void OnShouHui()
    {
        // Disabling the button stops repeated taps. Destroying after 0.45 seconds lets the 0.4
        // second slide to x = -700 finish first.
        shouhui.enabled = false;
        Loger.Log(transform.position);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-700, 0, 0), "time", 0.4f));
        Destroy(this.gameObject, 0.45f);
    }
}
