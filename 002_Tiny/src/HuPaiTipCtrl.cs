/*
 * Shows a popup of hint entries from data set in OnData, which copies a Bet_pai_vo and a position
 * from a pooled HuPaiTipVo and then returns that object to its pool. Start adds a full-screen
 * backdrop whose click closes the view, sizes bg for the entries, instantiates one item per entry
 * and places the view by pos. No items appear unless OnData ran before Start.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 点击提示胡什么牌的查看 控制器
/// </summary>
public class HuPaiTipCtrl : BaseView {

    private Image bg;
    private const int HEIGHT = 200;
    private Bet_pai_vo bpv;
    private int pos = -1;

    public override void Start()
    {
        bg = GetImage("bg");
        bg.rectTransform.Rotate(0,0,0);
        bg.rectTransform.anchoredPosition =  new Vector2(0,0);
        GameObject go = new GameObject("black");
        Image img = go.AddComponent<Image>();
        img.transform.parent = this.transform;
        img.transform.SetAsFirstSibling();
        img.rectTransform.sizeDelta = new Vector2(4000,2000);
        // Alpha 1 of 255 keeps the 4000x2000 backdrop nearly invisible while it still covers the
        // screen.
        img.color = new Color32(0,0,0,1);
        EventTriggerListener.Get(this.gameObject).onClick = OnClickBG;

        if (bpv != null)
        {
            int count = bpv.ting_pai_vo_arr.Count;
            int bgWidth = count * 180 + 50;
            int center = 90 * count;
            bg.rectTransform.sizeDelta = new Vector2(bgWidth,HEIGHT);
            for (int i = 0; i < count; i++)
            {
                GameObject go1 = ABManager.ins.LoadInstantiatePrefab(uiData.shortAssetbundle, "mjtipitem");
                HuPaiTipItem huPaiItem = go1.AddComponent<HuPaiTipItem>();
                huPaiItem.SetBetPai(bpv.ting_pai_vo_arr[i]);
                go1.transform.SetParent(this.transform, false);
                RectTransform rt = go1.GetComponent<RectTransform>();
                // With 3 entries, bg is 590 wide, center is 270 and the items sit at -180, 0 and
                // 180.
                int itemX =  90 - center + i * 180;
                rt.anchoredPosition = new Vector2(itemX,0);
            }
        }
        RectTransform mine = GetComponent<RectTransform>();
        if (pos == 1)
        {
            mine.anchoredPosition = new Vector2(0,-200);
  
        }else if (pos == 2)
        {
            // On a 1920-wide screen with bg 590 wide, x is 960 - 295 - 200 = 465.
            float scare = Screen.width / 1920f;
            mine.anchoredPosition = new Vector2(960 - bg.rectTransform.sizeDelta.x / 2f - 200 * scare, -200);
        }

    }

    public override void OnData(object data)
    {
        base.OnData(data);
        HuPaiTipVo hpvo = data as HuPaiTipVo;
        bpv = hpvo.bvo;
        pos = hpvo.pos;

        // Reset nulls bvo and pos, so both are copied out before this call.
        hpvo.Reset();
    }

    private void OnClickBG(GameObject source)
    {
        OnDestroy();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
