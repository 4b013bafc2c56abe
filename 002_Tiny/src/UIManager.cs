/*
 * Shared manager that creates, tracks and destroys UI panels built from asset bundles. ShowUI
 * builds a UIData. If the panel's bundle is already registered in ABManager, the panel is created
 * at once; otherwise a QueueLoader fetches the bundle and any manifest dependencies not yet
 * registered, and HandleUILoadComplete registers them before calling CreateUI. CreateUI
 * instantiates the prefab, binds sprites and fonts through SetPrefab, adds an optional dark
 * backdrop and a BaseView, parents the panel and records it in uiList. Removal hides panels named
 * in notClearUI instead of destroying them, and renumbers the remaining views.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager
{
  public GameObject uiLayer;
  public GameObject sceneLayer;
  public GameObject sceneMenuLayer;
  public GameObject baseUiLayer;
  public GameObject maskLayer;
  public GameObject upperLayer;
  public GameObject loading;
  private static UIManager instance;
  public Transform uiRoot;
  /// <summary>
  /// Matched against the view's GameObject name, which CreateUI strips of "(Clone)".
  /// </summary>
  public List<string> notClearUI;
  /// <summary>
  /// Until InitManifest sets this, GetDpendencies returns null and no dependency bundles are
  /// queued.
  /// </summary>
  private AssetBundleManifest _abm;
  public List<BaseView> uiList = new List<BaseView>();
  /// <summary>
  /// Pending loads, keyed by the path given to ShowUI; while an entry exists, another ShowUI for
  /// that path only logs.
  /// </summary>
  private Dictionary<string, UIData> loadingQueue = new Dictionary<string, UIData>();
  /// <summary>
  /// Paths shown and not yet removed through RemoveUI(BaseView); used to refuse a second copy of a
  /// panel.
  /// </summary>
  public List<string> createdUi = new List<string>();
  /// <summary>
  /// Backdrop colour: black at alpha 200 of 255, so the scene behind stays faintly visible.
  /// </summary>
  private Color32 blackColor = new Color32(0, 0, 0, 200);

  public UIManager() { }

  public static UIManager ins
  {
    get
    {
      if (instance == null)
      {
        instance = new UIManager();
      }
      return instance;
    }
  }

  public AssetBundleManifest assetbm
  {
    get { return _abm; }
  }

  public void InitManifest(AssetBundleManifest _abm)
  {
    this._abm = _abm;
  }

  /// <summary>
  /// The caller's list is kept and modified: "rolePanel" is appended to it, and a repeat call adds
  /// it again, which Contains tolerates. uiList is cleared without destroying the views in it.
  /// </summary>
  public void InitMgr(Transform uiRoot, List<string> nowNotClearUI)
  {
    this.uiRoot = uiRoot;
    this.notClearUI = nowNotClearUI;
    if (this.notClearUI == null)
    {
      this.notClearUI = new List<string>();
    }
    this.notClearUI.Add("rolePanel");
    this.uiList.Clear();
  }

  /// <summary>
  /// Example: two quick calls for the same path. The first queues a load and records the path; the
  /// second finds it in loadingQueue and only logs. After creation, a further call finds the path
  /// in createdUi and dispatches a lobby message instead of creating a duplicate.
  /// </summary>
  public void ShowUI(string path, string className, object data = null, Transform parent = null, bool isAddBlack = true)
  {
    UIData uiData = UIData.CreateUIdata(path, className);
    uiData.data = data;
    uiData.transform = parent;
    uiData.isAddBlack = isAddBlack;
    // The scene name is recorded so that a load finishing after a scene change does not register
    // the main bundle.
    uiData.loadScene = SceneManager.GetActiveScene().name;
    string[] dpendencies = GetDpendencies(uiData.path);
    uiData.dpendencies = dpendencies;
    if (loadingQueue.ContainsKey(path))
    {
      Loger.Log(uiData.assetbundle + "正在加载中");
    }
    else if (ABManager.ins.ContainKey(uiData.shortAssetbundle))
    {
      Loger.Log("已经有了.直接创建第二个吧?");
      if (createdUi.Contains(path))
      {
        EC.dispatch(EventList.LOBBY_SHOW_MSG, "不要这么急嘛！");
      }
      else
      {
        createdUi.Add(path);
        CreateUI(uiData);
      }
    }
    else
    {
      loadingQueue[path] = uiData;
      // Recorded at queue time, so the duplicate check still holds after the queue entry is
      // removed on completion.
      createdUi.Add(path);
      QueueLoader loader = new QueueLoader(uiData.path, 1);
      loader.Add(uiData.assetbundle);
      if (dpendencies != null)
      {
        foreach (string ab in dpendencies)
        {
          if (!ABManager.ins.ContainKey(ab))
          {
            // Dependencies are queued through Common.GetAssetsPath, while the main bundle uses
            // uiData.assetbundle as is; HandleUILoadComplete looks them up the same two ways.
            loader.Add(Common.GetAssetsPath(ab));
          }
        }
      }
      loader.AddEventListener(UEvent.LOAD_COMPLETE, HandleUILoadComplete);
      loader.Start();
    }
  }

  private void HandleUILoadComplete(UEvent ue)
  {
    QueueLoader queueLoader = ue.data as QueueLoader;
    string loaderName = queueLoader.name;
    UIData uiData = loadingQueue[loaderName];
    string[] dpendencies = uiData.dpendencies;
    loadingQueue.Remove(loaderName);
    // Only the main bundle is subject to the scene check; dependencies are registered and CreateUI
    // runs either way, falling back to Resources.Load when the main bundle is absent.
    if (uiData.loadScene == SceneManager.GetActiveScene().name)
    {
      Loader abLoader = queueLoader.GetLoader(uiData.assetbundle);
      if (abLoader != null && abLoader.isComplete)
      {
        // Registered under shortAssetbundle, the key that ShowUI and CreateUI test with
        // ContainKey.
        ABManager.ins.AddAssetBundle(uiData.shortAssetbundle, abLoader.GetAssetBundle());
      }
      else
      {
        Loger.Log("无法加入assetbundle : " + loaderName);
      }
    }
    if (dpendencies != null)
    {
      foreach (string dependency in dpendencies)
      {
        Loader dependencyLoader = queueLoader.GetLoader(Common.GetAssetsPath(dependency));
        if (dependencyLoader != null)
        {
          // Stored under the raw manifest name, the key ShowUI checks, so later panels sharing
          // this dependency skip reloading it.
          ABManager.ins.AddAssetBundle(dependency, dependencyLoader.GetAssetBundle());
        }
      }
    }
    CreateUI(uiData);
  }

  private void CreateUI(UIData uiData)
  {
    GameObject go = null;
    if (ABManager.ins.ContainKey(uiData.shortAssetbundle))
    {
      UnityEngine.Object obj = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, uiData.prefabName);
      if (obj == null)
      {
        Debug.Log("没有找到uiData.res：" + uiData.assetbundle + "__pathName:" + uiData.shortAssetbundle + "__className:" + uiData.className);
      }
      go = UnityEngine.Object.Instantiate(obj) as GameObject;
      // Sprite and font bindings are applied before the panel is activated and gets its view
      // component.
      SetPrefab(go, uiData);
    }
    else
    {
      Debug.Log("没有添加uiData.res：" + uiData.assetbundle + "__pathName:" + uiData.shortAssetbundle + "__className:" + uiData.className);
      // The Resources fallback uses uiData.assetbundle as a resource path, and SetPrefab is not
      // applied to it.
      GameObject obj = Resources.Load(uiData.assetbundle) as GameObject;
      go = UnityEngine.Object.Instantiate<GameObject>(obj);
    }
    go.SetActive(true);
    // 添加黑底
    if (uiData.isAddBlack)
    {
      GameObject blackGo = new GameObject("black");
      Image blackImage = blackGo.AddComponent<Image>();
      blackImage.transform.SetParent(go.transform);
      // As the first sibling the backdrop draws before, and so behind, the panel's own children;
      // it is sized 4000 by 2000.
      blackImage.transform.SetAsFirstSibling();
      blackImage.rectTransform.sizeDelta = new Vector2(4000, 2000);
      blackImage.color = blackColor;
    }
    BaseView baseUI = null;
    // 添加组件
    if (uiData.className != "" && uiData.className != null)
    {
      // className is resolved with Type.GetType, so it must be a name resolvable from this
      // assembly, and the type must derive from BaseView for the cast to give a view.
      baseUI = go.AddComponent(Type.GetType(uiData.className)) as BaseView;
    }
    else
    {
      baseUI = go.AddComponent<BaseView>();
    }
    // 设置销毁回调
    baseUI.destroyCall = new Action<BaseView, bool>(RemoveUI);
    // 设置Parent
    if (uiData.transform != null)
      go.transform.SetParent(uiData.transform);
    else
      go.transform.SetParent(uiRoot);
    // Stripping "(Clone)" makes the name equal the prefab name, which DestroyUI and
    // ReomveAllUiPanel compare against.
    go.name = go.name.Replace("(Clone)", "");
    if (baseUI != null)
    {
      // uiData is assigned before InitPosition, OnShow and OnData so the view can read it there.
      // The view joins uiList last, and its list position becomes its index in SetIndex.
      baseUI.uiData = uiData;
      baseUI.InitPosition();
      baseUI.OnShow();
      baseUI.OnData(uiData.data);
      uiList.Add(baseUI);
    }
    else
    {
      Loger.Log("类名:" + uiData.className + "_不存在,预制路径_pathName:" + uiData.path);
    }
  }

  /// <summary>
  /// Only one indicator exists at a time: an earlier one is destroyed first. The new one sits 60
  /// units below the parent's origin and needs the common bundle to be registered.
  /// </summary>
  public void ShowLoading(Transform parent)
  {
    if (loading != null)
    {
      UnityEngine.Object.Destroy(loading);
      loading = null;
    }

    loading = UnityEngine.Object.Instantiate(ABManager.ins.LoadPrefab(UIConst.COMMON_RES, "loading"), parent) as GameObject;
    loading.GetComponent<RectTransform>().localPosition = new Vector3(0, -60, 0);
  }

  /// <summary>
  /// Does nothing when no indicator is shown.
  /// </summary>
  public void HideLoading()
  {
    if (loading != null)
    {
      UnityEngine.Object.Destroy(loading);
      loading = null;
    }
  }

  public void QuitAllRemoveAllUI()
  {
    // Runs backwards because RemoveUI shrinks uiList. Destroyed views compare equal to null in
    // Unity and are dropped directly, while notClearUI panels are only hidden and stay in the
    // list.
    for (int i = uiList.Count - 1; i >= 0; i--)
    {
      if (uiList[i] == null)
      {
        uiList.RemoveAt(i);
      }
      else
        RemoveUI(uiList[i], true);
    }
  }

  private void DestroyUI(BaseView ui, bool isImmediate = false)
  {
    if (ui == null)
      return;

    // Kept panels are only deactivated and stay in uiList.
    if (notClearUI != null && notClearUI.Contains(ui.name))
    {
      ui.gameObject.SetActive(false);
      return;
    }

    // Recorded on the view before it is destroyed.
    ui.isImmediate = isImmediate;
    uiList.Remove(ui);
    if (isImmediate)
    {
      //资源需要立马释放
      if (ui.gameObject != null)
        UnityEngine.Object.DestroyImmediate(ui.gameObject, true);
      else
        UnityEngine.Object.Destroy(ui.gameObject);
    }
    else
    {
      UnityEngine.Object.Destroy(ui.gameObject);
    }
  }

  public void RemoveUI(string id)
  {
    // Matches views by uiData.path; the backward loop tolerates removal during the scan.
    for (int i = uiList.Count - 1; i >= 0; --i)
    {
      BaseView b = this.uiList[i];
      if (b.uiData.path.Equals(id))
      {
        DestroyUI(b);
      }
    }
    SetIndex();
  }
  /// <summary>
  /// 销毁一个ui
  /// </summary>
  /// <param name="ui"></param>
  /// <param name="isImmediate"></param>
  public void RemoveUI(BaseView ui, bool isImmediate = false)
  {
    // The path leaves createdUi first, so ShowUI can open the panel again afterwards.
    if (ui.uiData != null)
    {
      createdUi.Remove(ui.uiData.path);
    }
    DestroyUI(ui, isImmediate);
    SetIndex();
  } 
  /// <summary>
  /// 销毁所有ui
  /// </summary>
  /// <param name="panelName"></param>
  public void ReomveAllUiPanel(string panelName)
  {
    // Closes every view whose GameObject name differs from panelName; notClearUI panels are hidden
    // and remain in the list.
    for (int i = uiList.Count - 1; i >= 0; --i)
    {
      if (uiList[i] == null) continue;
      if (uiList[i].name != panelName)
      {
        RemoveUI(uiList[i]);
      }
    }
  }
  /// <summary>
  /// Each remaining view gets its current list position. Example: after the middle of three views
  /// is removed, the other two get 0 and 1.
  /// </summary>
  private void SetIndex()
  {
    for (int i = uiList.Count - 1; i >= 0; --i)
    {
      uiList[i].SetIndex(i);
    }
  }

  public void SetPrefab(GameObject go, UIData uiData)
  {
    // The bundle is looked up by uiData.path. If it or its relation text is missing, nothing is
    // bound and the prefab keeps its serialized sprites and fonts.
    AssetBundleWrapper ui_inteModule = ABManager.ins.GetAB(uiData.path);
    if (ui_inteModule == null) { return; }
    // Example: "prefabs/uiprefabs/panel/shop.assetbundle" becomes "ui/shop.assetbundle", then
    // "ui/shop/", then "ui/shop/AssetsRelation".
    string assetsRelationUrl = uiData.path.Replace("prefabs/uiprefabs/panel", "ui").Replace(".assetbundle", "/") + "AssetsRelation";
    TextAsset assets = ui_inteModule.Load(assetsRelationUrl) as TextAsset;
    if (assets == null)
    {
      return;
    }
    string values = assets.text;
    // The text holds records separated by "|". Each record is "path$bindings", the bindings are
    // separated by "@", and each binding is "node#type#value".
    string[] strs = values.Split(new string[] { "|" }, StringSplitOptions.None);
    GameObject tempGo;
    Image tempImage;
    Text tempText;
    string folder = "";
    string name = "";
    foreach (string str in strs)
    {
      string[] objStrs = str.Split(new string[] { "$" }, StringSplitOptions.None);
      // Records without "$" are skipped, and only records whose path equals uiData.path are
      // applied.
      if (objStrs.Length <= 1) continue;
      if (objStrs[0] == uiData.path)
      {
        string[] objectDatas = objStrs[1].Split(new string[] { "@" }, StringSplitOptions.None);
        foreach (string objectStr in objectDatas)
        {
          string[] objectDats = objectStr.Split(new string[] { "#" }, StringSplitOptions.None);
          // 节点名、数据类型、结果类型、结果
          if (objectDats[0] == "")
          {
            // An empty node name binds to the panel root itself.
            tempGo = go;
          }
          else
          {
            Transform child = go.transform.Find(objectDats[0]);
            tempGo = child != null ? child.gameObject : null;
          }
          if (tempGo != null)
          {
            // Type "1" sets an Image sprite and type "2" sets a Text font; other type codes are
            // ignored.
            if (objectDats[1] == "1")
            {
              objectDats[2] = objectDats[2].Replace("Assets/Editor/UIAssets", "ui");
              tempImage = tempGo.GetComponent<Image>();
              if (tempImage != null && objectDats[2] != "")
              {
                // The search starts at index 3 to pass the slash after "ui". Example: "ui/shop/bg"
                // gives folder "ui/shop/" and name "bg". "ui/bg" has no later slash, so folder
                // comes out empty and nothing is set.
                folder = objectDats[2].Substring(0, objectDats[2].IndexOf("/", 3) + 1);
                name = objectDats[2].Substring(objectDats[2].IndexOf("/", 3) + 1);
                if (name != "" && folder != "")
                {
                  ABManager.ins.SetModuleIcon(tempImage, folder, name);
                }
              }
            }
            else if (objectDats[1] == "2")
            {
              tempText = tempGo.GetComponent<Text>();
              if (tempText != null && objectDats[2] != "")
              {
                ABManager.ins.SetFontUi(tempText, objectDats[2]);
              }
            }
          }
        }
      }
    }
  }

  public string[] GetDpendencies(string path)
  {
    if (assetbm != null)
    {
      // The manifest names include the ".assetbundle" suffix, and GetAllDependencies returns
      // indirect dependencies as well as direct ones.
      return assetbm.GetAllDependencies(path + ".assetbundle");
    }
    return null;
  }
}
