/*
 * Acts as the root of an HTree list, which HTree.getRoot finds by walking up. Unlike HTree,
 * setting data builds nothing, so itemList must be filled elsewhere before updateShow. updateShow
 * always shows every top-level node, adds their heights to the root's own and sizes the lazily
 * found childList to the children's part; restoreChoose clears selection in every top-level node.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class HTreeMain : MonoBehaviour
{
    private HTreeData _data;
    public HTreeData data
    {
        get { return _data; }
        set
        {
            _data = value;
            
        }
    }

    public List<GameObject> itemList;
    private GameObject childList;
    // Use this for initialization
    void Start()
    {
        this.gameObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 更新显示，是否显示下级
    /// </summary>
    public void updateShow()
    {
        nowItemHeight = data.height;
        if (childList == null) childList = GetGameObject("childList");
        for (int j = 0; j < itemList.Count; j++)
        {
            itemList[j].SetActive(true);
            itemList[j].GetComponent<HTree>().updateShow();
            nowItemHeight += itemList[j].GetComponent<HTree>().nowItemHeight;

        }
        // E.g. root height 40 with nodes totalling 30 and 90 gives 160 and a childList 120 high.
        childList.GetComponent<RectTransform>().sizeDelta = new Vector2(data.width, nowItemHeight - data.height);
    }
    public void restoreChoose()
    {
            for (int j = 0; j < itemList.Count; j++)
            {
                itemList[j].GetComponent<HTree>().restoreChoose();
            }
    }
    public float nowItemHeight;

    protected GameObject GetGameObject(string name, string script = "")
    {

        Transform trans = transform.Find(name);
        if (trans == null)
            return null;
        GameObject go = trans.gameObject;
        if (script != "")
            go.AddComponent(Type.GetType(script));
        return go;
    }
}
