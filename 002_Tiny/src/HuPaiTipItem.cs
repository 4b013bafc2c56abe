/*
 * Shows one hint entry. SetBetPai stores a Ting_pai_vo, and Start writes its bei_lv and inx into
 * the two texts and the sprite for its hu_pai into the tile image; if nothing was stored, the
 * prefab content stays.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 点击提示胡什么牌的查看 item
/// </summary>
public class HuPaiTipItem : BaseView {

    private Ting_pai_vo tpv;

    private Image majiang;
    private Text bei;
    private Text zhang;

    public override void Start()
    {
        majiang = GetImage("majiangdi/majiang");
        bei = GetText("bei");
        zhang = GetText("zhang");
        if (tpv != null)
        {
            bei.text = tpv.bei_lv.ToString();
            zhang.text = tpv.inx.ToString();
            majiang.sprite = HuPaiTipDataLogic.ins.GetMjSprite(tpv.hu_pai);
        }
    }

    public void SetBetPai(Ting_pai_vo _tpv)
    {
        tpv = _tpv;
    }
}
