/*
 * Draws one node of a collapsible tree list and builds its subtree. Assigning data runs resetShow,
 * which styles the node's bg, choose and name children, destroys old child nodes and creates one
 * child GameObject with its own HTree for each child data entry, so the subtree rebuilds
 * recursively. Heights flow upward: updateShow adds each open node's visible descendants to its
 * own height and feeds the total to a LayoutElement. A click toggles opening, clears selection
 * from the HTreeMain root down, selects this node and calls its data callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class HTree : MonoBehaviour, IPointerClickHandler
{
   private HTreeData _data;
   public HTreeData data
   {
       get { return _data;}
       // Every assignment rebuilds the node and all descendants, so the node's four named children
       // must already exist.
       set { _data=value;
           resetShow();
       }
   }
    public List<GameObject> itemList;
   private GameObject bg, choosePic, text, childList;
    /// <summary>
    /// Height this node takes together with its open subtree, read by the parent's updateShow.
    /// </summary>
    public float nowItemHeight;
   // Use this for initialization
   void Start()
   {
       this.gameObject.transform.localScale = Vector3.one;
   }
    public void resetShow()
    {
        if (bg == null)
        {
            bg = GetGameObject("bg");
        }
        // An empty bgPath hides the background; otherwise the image keeps its native size and is
        // pinned by its top centre.
        if (data.bgPath != "")
        {
            string rootPath = data.bgPath.Substring(0, data.bgPath.IndexOf("/", 3) + 1);
            string iconPath = data.bgPath.Substring(data.bgPath.IndexOf("/", 3) + 1);
            bg.GetComponent<Image>().SetNativeSize();
            bg.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);
            bg.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1f);
            bg.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1f);
            bg.transform.localScale = Vector3.one;
        }
        else
        {
            bg.SetActive(false);
        }
        if (choosePic == null)
        {
            choosePic = GetGameObject("choose");
        }
        choosePic.SetActive(false);
        // The text size is set only when the text is first found, so later data with another width
        // or height keeps the first size.
        if (text == null)
        {
            text = GetGameObject("name");
            text.GetComponent<RectTransform>().sizeDelta = new Vector2(data.width,data.height);
        }
        text.GetComponent<Text>().text = data.name;
        text.GetComponent<Text>().fontSize = data.nameSize;
        text.GetComponent<Text>().alignment = data.nameTextAnchor;
        text.transform.localScale = Vector3.one;
        if (childList == null)
        {
            childList = GetGameObject("childList");
            childList.transform.localScale = Vector3.one;
        }
        // Old child nodes are destroyed before new ones are built, so itemList holds only the new
        // nodes.
        if(itemList!=null){
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            Destroy(itemList[i].gameObject);
        }
        }
        itemList = new List<GameObject>();
        if(data.childList!=null && data.childList.Count>0){
            GameObject item = null;
        for (int i = 0; i < data.childList.Count; i++)
        {
            data.childList[i].index = i;
            // A child node is made with the parts resetShow looks for.
            item = new GameObject(data.childList[i].name);
            // The LayoutElement and named parts are added before data is set, because the child's
            // own resetShow and updateShow look them up at once.
            item.AddComponent<LayoutElement>();
            new GameObject("bg").AddComponent<Image>().transform.SetParent(item.transform, false);
            new GameObject("choose").AddComponent<Image>().transform.SetParent(item.transform, false);
            new GameObject("name").AddComponent<Text>().transform.SetParent(item.transform, false);
            new GameObject("childList").transform.SetParent(item.transform, false);
            item.AddComponent<HTree>();
            item.GetComponent<HTree>().data = data.childList[i];
            item.transform.SetParent(childList.transform);
            itemList.Add(item);
        }
        }
        showChoose(data.isChoose);
        updateShow();
    }

    /// <summary>
    /// 更新显示，是否显示下级
    /// </summary>
    public void updateShow(){
        // Open: own height plus each child's total, e.g. height 30 with two closed 30-high
        // children gives 90 and a childList 60 high. Closed: children hidden and the height stays
        // 30.
        if (data.isOpen)
        {
            nowItemHeight = data.height;
           for (int j = 0; j < itemList.Count; j++ )
                {
                    itemList[j].SetActive(true);
                    itemList[j].GetComponent<HTree>().updateShow();
                    nowItemHeight += itemList[j].GetComponent<HTree>().nowItemHeight;
                    
                }
            childList.GetComponent<RectTransform>().sizeDelta = new Vector2(data.width,nowItemHeight-data.height);
        }
        else
        {
            nowItemHeight = data.height;
            for (int j = 0; j < itemList.Count; j++)
            {
                itemList[j].SetActive(false);
            }
        }
        GetComponent<LayoutElement>().minHeight = nowItemHeight;
        GetComponent<LayoutElement>().minWidth = data.width;
    }
    public void restoreChoose() 
    {
        // Only open nodes pass the reset down, so selection flags inside closed subtrees are left
        // as they are.
        if (data.isOpen) 
        {
            for (int j = 0; j < itemList.Count; j++) 
            {
                itemList[j].GetComponent<HTree>().restoreChoose();
            }
        }
        data.isChoose = false;
        showChoose(false);
    }
   /// <summary>
   /// 标记是否展开
   /// </summary>
   /// <param name="nowOpen"></param>
   public void open(bool nowOpen) 
   {
       data.isOpen = nowOpen;
       // Layout restarts at the root because a changed height alters every ancestor's total.
       getRoot().updateShow();
   }
   /// <summary>
   /// 标记是否选择
   /// </summary>
   /// <param name="choose"></param>
   public void showChoose(bool choose) 
   {
       data.isChoose = choose;
       // The else pairs with the inner if, so both branches run only when choosePic exists, though
       // the flag is always stored; the image shows only for a non-empty chooseBgPath.
       if(choosePic!=null)
       if (data.isChoose)
       {
           if (data.chooseBgPath != "")
           {
               if (choosePic.GetComponent<Image>().sprite == null)
               {
                   string rootPath = data.chooseBgPath.Substring(0, data.chooseBgPath.IndexOf("/", 3) + 1);
                   string iconPath = data.chooseBgPath.Substring(data.chooseBgPath.IndexOf("/", 3) + 1);
                   choosePic.GetComponent<Image>().SetNativeSize();
                   choosePic.transform.localScale = Vector3.one;
               }
               choosePic.SetActive(true);
           }
       }
       else 
       {
           choosePic.SetActive(false);
       }
   }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (data.childList != null && data.childList.Count>0) 
        {
            open(!data.isOpen);
        }
        // Clearing from the root first leaves this node as the newly selected one.
        getRoot().restoreChoose();
        showChoose(true);
        if (data.ClickCallBack != null) 
        {
            data.ClickCallBack(data);
        }
    }
    public HTreeMain getRoot() 
    {
        GameObject parent = this.gameObject;
        while (true) 
        {
            // Walks up the transform parents until one carries HTreeMain, which owns the top-level
            // layout.
            if (parent!=null&&parent.GetComponent<HTreeMain>() != null)
                return parent.GetComponent<HTreeMain>();
            parent = parent.transform.parent.gameObject;
        }
        
    }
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
