/*
 * Shows one player cell with avatar, nickname and score. SetHeadData must store the entry before
 * Start runs, because Start finds the image and texts and then fills them only if an entry is
 * present.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LiuShuiHeadItem : BaseView
{
    private Image head;//头像用图片
    private Text nameTxt;
    private Text jianFen;

    private S2CLiuShui headData;

    public override void Start()
    {
        base.Start();
        head = GetImage("head/headdi");
        nameTxt = GetText("nametxt");
        jianFen = GetText("jianfen");
        InitData();
    }

    private void InitData()
    {
        if (headData != null)
        {
            SetHead();

            jianFen.text = headData.num.ToString();
            // Negative scores use the jiesuan_1_1 font, while zero and positive scores use
            // jiesuan_2_1.
            if (headData.num < 0)
            {
                jianFen.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_1_1") as Font;
            }
            else
			{
                jianFen.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_2_1") as Font;
            }
            nameTxt.text = headData.nick;
        }
    }

    void SetHead()
    {
        // An empty or null icon leaves the image as it is.
        if (!string.IsNullOrEmpty(headData.icon))
            LoadHead();
    }

    void LoadHead()
    {
        // Icons "1" and "2" map to bundled sprites "player_1" and "player_2"; any other string is
        // downloaded asynchronously.
        if (headData.icon == "1" || headData.icon == "2")
        {
            ABManager.ins.SetModuleIcon(head, UIConst.COMMON_RES, "player_" + headData.icon);
        }
		else
        {
            AsyncImageDownload.Instance.SetAsyncImage(headData.icon, head);
        }
    }

    public void SetHeadData(S2CLiuShui value)
    {
        headData = value;
    }
}
