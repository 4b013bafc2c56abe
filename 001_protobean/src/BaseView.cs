/*
 * Base MonoBehaviour for UI views. It finds child objects by slash-separated path under its own
 * transform and turns them into UI components, adding Button, ButtonEffect, HToggle or HScrollRect
 * where they are missing. Lookups go through gameObjectDic first, but that cache is filled only by
 * SetGameObjectList; otherwise every lookup uses transform.Find. Subclasses override Start
 * (calling base first), OnShow and OnData. OnDestroy fires destroyCall once, removes this view's
 * timers, destroys the children and then destroys the object itself.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class BaseView : MonoBehaviour {
	public bool isDestroy = false;
	//是否立即销毁
	private bool _isImmediate = false;
    //其他资源前缀
    protected string resPrefix = "";
    //不需要打包的prefab资源，run场景下路径前缀
    protected string prefabPrefix = "";
    /// <summary>
    /// Receives this view and isImmediate from OnDestroy, then is cleared, so it fires at most once
    /// per assignment.
    /// </summary>
    public Action<BaseView, Boolean> destroyCall;
    public void SetIndex(int index)
    {

    }

    private UIData _uiData;
	public UIData uiData
	{
		get { return _uiData; }
		set { _uiData = value; }
	}

	/// <summary>
	/// Set only in Start, so isInitUI stays false until Unity has run Start or a subclass override
	/// has called base.Start.
	/// </summary>
	bool _isInitUI = false;
	//子类如果需要重写Start方法，必须先调用该start方法
	public virtual void Start()
	{
		_isInitUI = true;
    }
	public bool isInitUI
	{
		get { return _isInitUI; }
	}
	public virtual void InitAwake()
	{
		
	}

	public virtual void InitPosition()
	{
        // Needs a RectTransform on this object. It centres the view on its anchors and undoes any
        // scale picked up from its parent.
        RectTransform rect = GetComponent<RectTransform>();
        rect.anchoredPosition = Vector2.zero;
        rect.localScale = Vector3.one;
    }
	//打开界面时执行
	public virtual void OnShow(){}
	//界面关闭及打开时得到数据
	public virtual void OnData(System.Object data){}
	//关闭界面时不调用OnDestroy方法
	public bool isNeedHideBaseUi = false;
	/// <summary>
	/// 是否立即销毁
	/// </summary>
    public bool isImmediate
    {
        get { return _isImmediate; }
        set { _isImmediate = value; }
    }
    public virtual void OnDestroy()
    {
		// The callback is cleared before teardown. If OnDestroy is called by hand, Unity calls it
		// again when the object is really destroyed, and that second pass skips the callback.
		if (destroyCall != null)
		{
			destroyCall(this, isImmediate);
			destroyCall = null;
		}
        if (TimerManager.ins != null)
        {
            TimerManager.ins.RemoveTimer(this);
        }
        // The children are queued for destruction before the root. GameObject.Destroy is deferred
        // to the end of the frame, so the object is still usable for the rest of this call.
        RemoveAllChild(this.gameObject);
        GameObject.Destroy (this.gameObject);
	}

	//更新资源
	public virtual void OnUpdate()
	{

	}

    /// <summary>
    /// 根据gameObject名称获取组件
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    protected Text GetText(string name)
    {
        GameObject go = GetGameObject(name);
        if (go == null)
        {
            return null;
        }
        Text txt = go.GetComponent<Text>();
        // Only texts whose font name differs from the compared string are touched. A
        // point-filtered font texture is switched to bilinear, and since that texture belongs to
        // the font, the change reaches every Text using it.
        if (txt != null && txt.font != null && txt.font.ToString() != "msyh (UnityEngine.Font)")
        {
            if (txt.mainTexture != null && txt.mainTexture.filterMode == FilterMode.Point)
            {
                //防止文字断边
                txt.mainTexture.filterMode = FilterMode.Bilinear;
            }
        }
        return txt;
    }

    protected InputField GetInputField(string name)
        {
             GameObject go = GetGameObject(name); 
             return go.GetComponent<InputField>();
        }



    protected Image GetImage(string name)
    {
        GameObject go = GetGameObject(name);
        if (go != null)
        {
            return go.GetComponent<Image>();
        }

        return null;

    }


    protected Button GetButton(string name,UnityEngine.Events.UnityAction action = null, bool isAddButtonEffect = true,bool isAddButtonVoice =true)
    {
        // Any exception, such as the NullReferenceException from a name that isn't found, is
        // logged, and null is returned.
        try
        {
            GameObject go = GetGameObject(name);
            Button b = go.GetComponent<Button>();
            if (b == null)
            {
                b = go.AddComponent<Button>();
            }
            if (isAddButtonEffect)
            {
                ButtonEffect sc = go.GetComponent<ButtonEffect>();
                if (sc == null)
                {
                    go.AddComponent<ButtonEffect>();
                }
            }
            if(isAddButtonVoice)
            {
                ButtonEffect.SetBtnVoice(b);
            }
            if (action != null)
            {
                // The listener is appended on every call, so calling GetButton twice with the same
                // action registers it twice.
                b.onClick.AddListener(action);
            }
            return b;
        }
        catch (Exception err)
        {
            Debug.LogError(err.ToString());
        }
        return null;
    }

    /// <summary>
    /// Adds ButtonEffect only if it is missing, so repeated calls leave a single component.
    /// </summary>
    protected void AddButtonEffect(GameObject obj)
    {
        ButtonEffect sc = obj.GetComponent<ButtonEffect>();
        if (sc == null)
        {
            obj.AddComponent<ButtonEffect>();
        }
    }

    protected InputField GetTextInput(string name)
    {
        GameObject go = GetGameObject(name);
        return go.GetComponent<InputField>();
    }

    protected Slider GetSlider(string name)
    {
        GameObject go = GetGameObject(name);
        return go.GetComponent<Slider>();
    }

    protected ScrollRect GetScrollRect(string name)
    {
        GameObject go = GetGameObject(name);
        return go.GetComponent<ScrollRect>();
    }

    protected Scrollbar GetScrollbar(string name)
    {
        GameObject go = GetGameObject(name);
        return go.GetComponent<Scrollbar>();
    }

    protected GridLayoutGroup GetGridLayoutGroup(string name)
    {
        GameObject go = GetGameObject(name);
        return go.GetComponent<GridLayoutGroup>();
    }

    protected HToggle GetHToggle(string name)
    {
        GameObject go = GetGameObject(name);
        return go.GetComponent<HToggle>();
    }

    protected Toggle GetToggle(string name, bool isAddButtonVoice = true)
    {
        GameObject go = GetGameObject(name);
        Toggle toggle = go.GetComponent<Toggle>();
        if (isAddButtonVoice)
        {
            // A new listener is added on each call. The sound plays only when the toggle turns on,
            // not when it turns off.
            UnityEngine.Events.UnityAction<bool> call = (isOn) =>
            {
                if (isOn)
                {
                    ButtonEffect.PlayBtnVoiceOnMainCamera();
                }
            };
            toggle.onValueChanged.AddListener(call);
        }
        return toggle;
    }
    protected ToggleGroup GetToggleGroup(string name)
    {
        GameObject go = GetGameObject(name);
        return go.GetComponent<ToggleGroup>();
    }

    //缓存物体列表
    public Dictionary<string, GameObject> gameObjectDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// A cache hit returns at once and skips the script step. On a miss, script is resolved with
    /// Type.GetType and added as a new component on every call, so two uncached lookups with a
    /// script add two components. It returns null when the path is not found.
    /// </summary>
    public GameObject GetGameObject(string name, string script = "")
    {
        if (gameObjectDic.ContainsKey(name))
        {
            return gameObjectDic[name];
        }

        Transform trans = transform.Find(name);
        if (trans == null)
        { 
            return null;
        }
        GameObject go = trans.gameObject;

        if (!string.IsNullOrEmpty(script))
        {
            go.AddComponent(Type.GetType(script));
        }
        return go;
    }

    /// <summary>
    /// HScrollRect is added on every call. For example, GetHScrollRect("List") uses
    /// "List/ContentText" as content and "List/Scrollbar" as the vertical scrollbar, and leaves
    /// both scroll directions off. The vertical and horizontal flags are set separately from
    /// isVertical, which only picks which scrollbar slot is filled.
    /// </summary>
    protected GameObject GetHScrollRect(string scrollRectName, string contentName = "ContentText", bool isVertical = true, bool vertical = false, bool horizontal = false, bool isHaveScrollBar = true)
    {
        GameObject scroll = GetGameObject(scrollRectName);
        scroll.AddComponent<HScrollRect>();
        scroll.GetComponent<HScrollRect>().content = GetGameObject(scrollRectName + "/" + contentName).GetComponent<RectTransform>();
        if (isHaveScrollBar)
        {
            if (isVertical)
            {
                scroll.GetComponent<HScrollRect>().verticalScrollbar = GetGameObject(scrollRectName + "/Scrollbar").GetComponent<Scrollbar>();
            }
            else
            {
                scroll.GetComponent<HScrollRect>().horizontalScrollbar = GetGameObject(scrollRectName + "/Scrollbar").GetComponent<Scrollbar>();
            }
        }
        scroll.GetComponent<HScrollRect>().vertical = vertical;
        scroll.GetComponent<HScrollRect>().horizontal = horizontal;
        return scroll;
    }

    /// <summary>
    /// 在 name 对应的物体上添加 BaseView
    /// </summary>
    public T AddView<T>(string name) where T : BaseView
    {
        return AddView<T>(GetGameObject(name));
    }

    public T AddView<T>(GameObject go) where T : BaseView
    {
        // An existing component of type T is reused, but OnShow still runs on every call.
        T t = go.GetComponent<T>();
        if (t == null)
        {
            t = go.AddComponent<T>();
        }
        t.OnShow();
        return t;
    }

    /// <summary>
    /// 在 name 对应的物体上添加 工具脚本
    /// </summary>
    public T AddTool<T>(string name) where T : MonoBehaviour
    {
        return AddTool<T>(GetGameObject(name));
    }

    public T AddTool<T>(GameObject go) where T : MonoBehaviour
    {
        // Same reuse rule as AddView, without calling OnShow.
        T t = go.GetComponent<T>();
        if (t == null)
        {
            t = go.AddComponent<T>();
        }
        return t;
    }

    /// <summary>
    /// Colors are given as "r,g,b" in the 0–255 range. For example, "186,215,255" becomes (0.729,
    /// 0.843, 1.0). Label and colors are set only when textName is not empty, and the graphic child
    /// must exist or Find returns null and the next line throws.
    /// </summary>
    protected void AddHToggle(GameObject toggle, GameObject toggleGroup = null, string graphic = "Checkmark", string textName = "", string normal = "186,215,255", string select = "255,255,255")
    {
        toggle.AddComponent<HToggle>();
        if (toggleGroup != null)
        {
            var hToggle = toggle.GetComponent<HToggle>();

            // Assigning through the group setter registers the toggle with that group and
            // refreshes its checkmark.
            hToggle.group = toggleGroup.GetComponent<HToggleGroup>();
        }

        var checkmark = toggle.gameObject.transform.Find(graphic).gameObject;
        toggle.GetComponent<HToggle>().graphic = checkmark.GetComponent<Image>();

        if (textName != "")
        {
            Transform trans = toggle.gameObject.transform.Find(textName);
            toggle.GetComponent<HToggle>().label = trans.gameObject.GetComponent<Text>();
            string[] arrNormal = normal.Split(',');
            toggle.GetComponent<HToggle>().showColor = new Color(float.Parse(arrNormal[0]) / 255, float.Parse(arrNormal[1]) / 255, float.Parse(arrNormal[2]) / 255);

            string[] arrSelect = select.Split(',');
            toggle.GetComponent<HToggle>().selectColor = new Color(float.Parse(arrSelect[0]) / 255, float.Parse(arrSelect[1]) / 255, float.Parse(arrSelect[2]) / 255);
        }
        // Going through the isOn setter applies showColor to the label and invokes onValueChanged.
        toggle.GetComponent<HToggle>().isOn = false;
    }

    /***移除物体下层物体**/
    public void RemoveAllChild(GameObject obj, int index = 0)
    {
        // The first index children are kept. Because Destroy is deferred, childCount and the child
        // indices do not change while the loop runs.
        if (obj != null && obj.transform.childCount > 0)
        {
            for (int i = index; i < obj.transform.childCount; i++)
            {
                GameObject item = obj.transform.GetChild(i).gameObject;
                GameObject.Destroy(item);

                item = null;
            }
        }
    }
    /***移除除name外物体下层物体**/
    public void RemoveAllChildNoName(GameObject obj, string name)
    {
        if (obj != null && obj.transform.childCount > 0)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                GameObject item = obj.transform.GetChild(i).gameObject;
                // Every child whose name equals name is kept, not just the first.
                if (item.name != name)
                {
                    GameObject.Destroy(item);
                    item = null;
                }
            }
        }
    }
    //获取并隐藏物体下层物体
    public void ShowAllChild(GameObject obj, bool isShow = false)
    {
        // Acts on direct children only, and the default hides them.
        if (obj != null && obj.transform.childCount > 0)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                GameObject item = obj.transform.GetChild(i).gameObject;
                item.SetActive(isShow);
            }
        }
    }

    public GameObject AddChild(GameObject prefab, GameObject parent, string urlpath)
    {
        GameObject obj = GameObject.Instantiate(prefab);
        // SetParent keeps the world transform by default, which can change the local scale, so
        // scale is reset to one afterwards.
        obj.transform.SetParent(parent.transform);
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    public void SetButtonGary(string btnName,bool interactable=false)
    {
        SetButtonGary(GetButton(btnName),interactable);
    }

    public void SetButtonGary(Button btn, bool interactable = false)
    {
    }
    

    public void SetButtonGaryAndText(Button btn)
    {
        var titleTrans = btn.transform.Find("Text");
        if (titleTrans)
        {
        }

        var titleTrans2 = btn.transform.Find("text");
        if (titleTrans2)
        {
        }
    }
    public string GetGreenOrRed(string str,bool flag)
    {
        if (flag)
        {
            return TextUtil.GetColorStr(str, TextUtil.GREEN);
        }
        else
        {
            return TextUtil.GetColorStr(str, TextUtil.RED);
        }
    }

    public void CancelButtonGary(Button btn, int type=1)
    {
        btn.interactable = true;
        // Makes the button clickable again and clears its gray state.
        UIGray.SetGrayState(btn.gameObject, false, true);
    }

    public void CancelButtonGary(string btnName, int type = 1)
    {
        
        var btn = GetButton(btnName);
        CancelButtonGary(btn, type);
    }

    public void ChangeButton(Button btn, int type = 1)
    {
        // Nothing changes unless a direct child named "Text" exists; even interactable is set only
        // inside this branch.
        if (btn.transform.Find("Text") != null)
        {
            Text txt = btn.transform.Find("Text").GetComponent<Text>();
            string path = "btn/g_anniuhuangxiao";
            txt.color = Color.white;
            Outline[] ot = txt.GetComponents<Outline>();
            foreach (var item in ot)
            {
                Color32 o = item.effectColor;
                // Type 1, 2 or 3 picks the outline RGB and keeps the old alpha; any other type
                // leaves outline colors as they were.
                if (type == 1)
                {
                    item.effectColor = new Color32(141, 74, 14, o.a);
                    path = "btn/g_anniuhuangxiao";
                }
                else if (type == 2)
                {
                    item.effectColor = new Color32(5, 76, 133, o.a);
                    path = "btn/g_anniulanxiao";
                }
                else if (type == 3)
                {
                    item.effectColor = new Color32(34, 136, 100, o.a);
                    path = "btn/g_anniulanxiaolv";
                }
            }
            btn.interactable = true;
        }
    }

    public void SetTextFont(GameObject go)
    {
    }
    public  void SetTextFont(Text txt)
    {
    }

    public void SetGameObjectList()
    {
        // Walks every descendant. For example, a child "Panel" holding "Close" yields the keys
        // "Panel" and "Panel/Close", the same path form transform.Find accepts. With duplicate
        // sibling names, the later sibling overwrites the earlier entry.
        Recursive(this.gameObject);
    }

    void Recursive(GameObject parentGameObject, string parentName = "")
    {
        foreach (Transform childTransform in parentGameObject.transform)
        {
            gameObjectDic[parentName + childTransform.name] = childTransform.gameObject;
            Recursive(childTransform.gameObject, parentName + childTransform.name + "/");
        }
    }

    public virtual void OpenIntroduceView(int ViewId,int index) { }


    #region 是否是编辑器下
    /// <summary>
    /// A static field, so it is shared by every view; it defaults to false.
    /// </summary>
    public static bool isEditorMode = false;
    #endregion

}
