/*
 * Keeps one shared registry of loaded asset bundles, keyed by path string and wrapped in
 * AssetBundleWrapper, and serves prefabs, sprites, fonts and text assets from them. A bundle must
 * first be registered with AddAssetBundle (UIManager does this when a queued load completes);
 * later lookups use the same key. A lookup on an unregistered key returns null or false and never
 * loads the bundle. Removal destroys the textures the wrapper used, unloads the bundle and asks
 * Unity to drop unused assets. QuitAllRemoveAB also tears down every UI panel first.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ABManager
{
  /// <summary>
  /// Created lazily by the ins getter on first access; the private constructor leaves no other way
  /// to get an instance.
  /// </summary>
  private static ABManager instance;
  /// <summary>
  /// Keys are compared exactly, with the default string comparer, so the same bundle under two
  /// spellings is two entries.
  /// </summary>
  private Dictionary<string, AssetBundleWrapper> abList = new Dictionary<string, AssetBundleWrapper>();

  private ABManager()
  {
  }

  public static ABManager ins
  {
    get
    {
      if (instance == null)
      {
        instance = new ABManager();
      }
      return instance;
    }
  }

  #region 加载单个AB包
  /// <summary>
  /// Assigning through the indexer replaces any wrapper already under this path; the earlier bundle
  /// is not unloaded here.
  /// </summary>
  public void AddAssetBundle(string path, UnityEngine.AssetBundle ab)
  {
    abList[path] = new AssetBundleWrapper(ab, path, false);
  }
  public void AddAssetBundle(string path, UnityEngine.AssetBundle ab, bool loadAll)
  {
    abList[path] = new AssetBundleWrapper(ab, path, loadAll);
  }
  public void AddAssetBundle(string path, AssetBundleWrapper abw)
  {
    // A null wrapper is still stored, so ContainKey reports true for this path while GetAB returns
    // null; the error log only reports it.
    abList[path] = abw;
    if (abw == null)
    {
      Debug.LogError("加入空的AB,请检查" + path);
    }

  }
  /// <summary>
  /// 删除AB和其中的资源,并Unload
  /// </summary>
  /// <param name="path">AB路径.</param>
  /// <param name="isDispose">是否销毁资源</param>
  public bool RemoveAssetBundle(string path, bool isDispose = false)
  {
    // Null, empty or unknown paths return false with no side effects. Otherwise the order is:
    // destroy textures, unload with isDispose, drop the key, then UnloadUnusedAssets and
    // GC.Collect, so the freed assets are no longer referenced from the registry.
    if (!string.IsNullOrEmpty(path) && abList.ContainsKey(path))
    {
      abList[path].DestroyUsedTexture();
      abList[path].Unload(isDispose);
      abList.Remove(path);
      Resources.UnloadUnusedAssets();
      System.GC.Collect();
      return true;
    }
    return false;
  }
  #endregion
  /// <summary>
  /// 返回AB
  /// </summary>
  /// <param name="path">AB路径.</param>
  public AssetBundleWrapper GetAB(string path)
  {
    // Unknown paths give null; a null path makes Dictionary.ContainsKey throw
    // ArgumentNullException.
    if (abList.ContainsKey(path))
      return abList[path];
    return null;
  }
  /// <summary>
  /// 退出游戏 移除AB
  /// </summary>
  public void QuitAllRemoveAB()
  {
    // Panels are destroyed before their bundles are unloaded, so no live view still holds bundle
    // assets when they go.
    UIManager.ins.QuitAllRemoveAllUI();

    foreach (KeyValuePair<string, AssetBundleWrapper> item in abList)
    {
      if (!string.IsNullOrEmpty(item.Key) && abList.ContainsKey(item.Key))
      {
        AssetBundleWrapper value = item.Value;
        value.DestroyUsedTexture();
        if (value.asset != null)
        {
          // Unload(false) releases the bundle but keeps objects already loaded from it;
          // UnloadUnusedAssets below frees those no longer referenced.
          value.asset.Unload(false);
        }
      }
    }
    // Cleared once after the loop, because removing entries from a Dictionary during foreach
    // throws InvalidOperationException.
    abList.Clear();
    Resources.UnloadUnusedAssets();
  }

  #region 加载资源
  /// <summary>
  /// 加载prefab 或者其他
  /// </summary>
  /// <returns>The prefab.</returns>
  /// <param name="path">Path.</param>
  public Object LoadPrefab(string ab,string prefab)
  {
    if (!abList.ContainsKey(ab)) return null;
    return abList[ab].Load(prefab);
  }
  public GameObject LoadInstantiatePrefab(string ab, string prefab)
  {
    if (!abList.ContainsKey(ab)) return null;
    // If the asset is missing or is not a GameObject, the cast gives null and Instantiate receives
    // null.
    Object obj = abList[ab].Load(prefab);
    return GameObject.Instantiate(obj as GameObject);
  }
  public Object[] LoadAllPrefab(string ab)
  {
    if (!abList.ContainsKey(ab)) return null;
    return abList[ab].LoadAll();
  }

  /// <summary>
  /// 调用和URLConst配合使用
  /// 载入图片,构建Sprite
  /// </summary>
  /// <returns>Sprite.</returns>
  /// <param name="folder">Folder.</param>
  /// <param name="name">Name.</param>
  public Sprite GetModuleIcon(string prefix, string name)
  {
    // The bundle key comes from the prefix, while the sprite is looked up by the full prefix plus
    // name; see GetAssetBuindleUrl for the key.
    string url = GetAssetBuindleUrl(prefix);
    Sprite icon = GetSprite(prefix + name, url);
    if (icon == null)
    {
      icon = TrySetModuleIcon(prefix + name);
    }
    return icon;
  }
  public Sprite GetUIIcon(string name)
  {
    Sprite icon = GetSprite("ui/newCommon/" + name, UIConst.COMMON_RES);
    if (icon == null)
    {
      icon = TrySetModuleIcon("ui/newCommon/" + name);
    }

    return icon;
  }
  public bool SetModuleIcon(Image image, string prefix, string name)
  {
    // Unlike GetModuleIcon, prefix is used directly as the bundle key and name alone as the sprite
    // name. On a miss the image is left untouched and the method returns false.
    Sprite icon = GetSprite(name, prefix);
    if (icon == null)
    {
      return false;
    }
    image.sprite = icon;
    GamePool.SetHalfMaterial(image);
    return true;
  }
  public bool SetModuleSprire(SpriteRenderer image, string prefix, string name)
  {
    string url = GetAssetBuindleUrl(prefix);
    Sprite icon = GetSprite(prefix + name, url);
    if (icon == null)
    {
      // On a miss the renderer still gets whatever TrySetModuleIcon returns, with no material, and
      // the method reports false.
      icon = TrySetModuleIcon(prefix + name);
      image.sprite = icon;
      image.material = null;
      return false;
    }
    image.sprite = icon;
    GamePool.SetHalfMaterial(image);
    return true;
  }
  public bool SetUIIcon(Image image, string prefix, string name)
  {
    return SetModuleIcon(image, prefix, name);
  }
  public bool SetBaseIcon(Image image, string name)
  {
    // Same lookup as GetUIIcon: the common bundle, with sprite names prefixed by "ui/newCommon/".
    Sprite icon = GetSprite("ui/newCommon/" + name, UIConst.COMMON_RES);
    if (icon == null)
    {
      icon = TrySetModuleIcon("ui/newCommon/" + name);
      image.sprite = icon;
      image.material = null;
      return false;
    }
    image.sprite = icon;
    GamePool.SetHalfMaterial(image);

    return true;
  }

  //调用和URLConst配合使用
  public bool SetFontUi(Text text, string name)
  {
    AssetBundleWrapper ab = GetAB(UIConst.FONT_UI_URL);
    Font font = ab.Load(name) as Font;
    if (font != null)
    {
      // The font's own material is copied as well, so the Text renders with the matching font
      // material. On a miss the Text keeps its current font.
      text.font = font;
      text.material = font.material;
    }
    else
    {
      Loger.Log("SetPrefab FONT 名字出错: name: " + name);
      return false;
    }
    return true;
  }
  public Sprite TrySetModuleIcon(string name)
  {
    //暂时不用这个了。。。。
    return null;
  }
  //调用和URLConst配合使用
  public bool SetMaskIcon(Image image, string name)
  {
    // Uses the three-argument GetSprite, which returns null when the bundle or sprite is missing.
    // The image is assigned even then, and the result is true in every case.
    Sprite icon = GetSprite("Icon/mask/", name, UIConst.ICON_MASK_RES_URL);
    image.sprite = icon;
    image.material = null;
    return true;
  }


  public string GetAssetBuindleUrl(string pathName)
  {
    // Example: "ui/prefabs/shop/icons/" becomes "shop/icons/" and then "shop", giving ROOT_URL +
    // "shop.assetbundle". A string with no slash uses the whole remainder as the bundle name.
    string[] splits = pathName.Replace("ui/prefabs/", "").Split('/');
    return UIConst.ROOT_URL + splits[0] + ".assetbundle";
  }
  /// <summary>
  /// 实例化GameObject
  /// </summary>
  /// <returns>The go.</returns>
  /// <param name="path">Path.</param>
  public GameObject InsGameObject(string path)
  {
    GameObject gameObject = UnityEngine.Object.Instantiate(GetGameObject(path));
    UIManager.ins.SetPrefab(gameObject, UIData.CreateUIdata(path));
    return gameObject;
  }

  /// <summary>
  /// 获取预置体
  /// </summary>
  /// <param name="path"></param>
  /// <returns></returns>
  public Object GetUiPrefabsObj(string path)
  {
    Object uiPrefabsObject = null;
    // Returns null until the UI prefabs bundle has been registered.
    if (IsCheckPrefa(UIConst.UIPREFABS_RES_URL)) //查看xxx是否已经获取到
    {
      uiPrefabsObject = LoadPrefab(UIConst.UIPREFABS_RES_URL, path);
    }

    return uiPrefabsObject;
  }

  public bool IsCheckPrefa(string name)
  {
    return abList.ContainsKey(name);
  }
  public bool ContainKey(string path)
  {
    return abList.ContainsKey(path);
  }
  /// <summary>
  /// 有其他地方保存
  /// </summary>
  /// <returns>The game object.</returns>
  /// <param name="path">Path.</param>
  public GameObject GetGameObject(string path)
  {
    Object gameObject = null;
    if (gameObject == null)
    {
      return null;
    }
    return gameObject as GameObject;
  }
  public Sprite GetSprite(string spriteName, string assetPath)
  {
    if (GetAB(assetPath) == null)
      return null;

    AssetBundleWrapper ab = GetAB(assetPath);
    // Goes through the wrapper's LoadSprite, whereas the three-argument overload casts a plain
    // Load result.
    return ab.LoadSprite(spriteName);
  }
  public Sprite GetSprite(string prefix, string spriteName, string assetPath)
  {
    if (GetAB(assetPath) == null)
      return null;
    AssetBundleWrapper ab = GetAB(assetPath);
    // The "as Sprite" cast gives null when the asset exists but is not a Sprite.
    return ab.Load(prefix + spriteName) as Sprite;
  }
  public void SetSprite(Image source, string spriteName, string assetPath)
  {
    if (source != null)
    {
      // A null image is skipped; otherwise the sprite is assigned even when the lookup gives null.
      source.sprite = GetSprite(spriteName, assetPath);
      GamePool.SetHalfMaterial(source);
    }
  }

  public Object GetObject(string spriteName, string assetPath)
  {
    if (GetAB(assetPath) == null) return null;
    AssetBundleWrapper ab = GetAB(assetPath);
    Object icon = ab.Load(spriteName);
    // A RectTransform asset is mapped to its GameObject, so callers get an object they can
    // instantiate as a whole.
    if (icon is RectTransform)
    {
      return ((RectTransform)icon).gameObject;
    }
    return icon;
  }
  public Font GetFont()
  {
    AssetBundleWrapper ab = GetAB(UIConst.FONTS_MSYH);
    return ab.Load("msyh") as Font;
  }
  #endregion

}
