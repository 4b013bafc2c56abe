/*
 * Lists tile hints under bg from a list of HuPaiTipItemData. bg and the item template come from
 * the layout and an asset bundle, looked up in Start or, if still missing, on the first non-empty
 * RefreshItems call. Each non-empty refresh clears the old items, instantiates one item per entry
 * and sets bg's width to 240 units per item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 查看听牌
/// </summary>
public class HuPaiTipPanel : BaseView {
    public GameObject bg;
    public GameObject itemTemp;

    public override void Start()
    {
        base.Start();
        if(bg == null)
        {
            bg = GetGameObject("bg");
            itemTemp = ABManager.ins.LoadPrefab(UIConst.HU_PAI_URL + UIConst.ASSETBUNDLE_SUFFIX, "mjtipitem") as GameObject;
        }
    }

    public void RefreshItems(List<HuPaiTipItemData> data)
    {
        // An empty list hides the panel instead of clearing it, so the old items stay under a
        // hidden object; a list shows it again.
        if(data.Count < 1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            if (bg == null)
            {
                bg = GetGameObject("bg");
                itemTemp = ABManager.ins.LoadPrefab(UIConst.HU_PAI_URL + UIConst.ASSETBUNDLE_SUFFIX, "mjtipitem") as GameObject;
            }
            // Destroy takes effect at the end of the frame, so childCount stays fixed while this
            // loop walks every old child.
            for (int i = 0; i < bg.transform.childCount; i++)
            {
                Destroy(bg.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < data.Count; i++)
            {
                GameObject go = GameObject.Instantiate(itemTemp, bg.transform);
                go.transform.Find("bei").GetComponent<Text>().text = data[i].fan.ToString();
                go.transform.Find("zhang").GetComponent<Text>().text = data[i].num.ToString();
                go.transform.Find("majiangdi/majiang").GetComponent<Image>().sprite = HuPaiTipDataLogic.ins.GetMjSprite(data[i].cardValue);
                // SetNativeSize resizes the image to its sprite; a number missing from the atlas
                // gives a null sprite.
                go.transform.Find("majiangdi/majiang").GetComponent<Image>().SetNativeSize();
            }
            // Three items give bg a size of 720 by 206.
            bg.GetComponent<RectTransform>().sizeDelta = new Vector2(240 * data.Count, 206);
        }
    }

}
