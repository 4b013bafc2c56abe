/*
 * Wraps one Unity AssetBundle and serves its assets by name in one of two modes, fixed at
 * construction. With isLoadAll false, the bundle stays in asset, and each Load or LoadSprite call
 * asks it directly and counts each sprite or texture it hands out. With isLoadAll true, every
 * asset is cached in assetDic under a key built from the path, and the bundle is unloaded at once.
 * Unload frees whichever side holds the assets, and DestroyUsedTexture frees the counted textures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleWrapper {
    public static string UI_PREFABS_URL="prefabs/uiprefabs/";
    public static string ROOT_URL = "prefabs/uiprefabs/panel/";
    
    public AssetBundle asset;
    Dictionary<string,UnityEngine.Object> assetDic;
    string prefabPrefix="";
    string resPrefix = "";

    /// <summary>
    /// A null bundle is only logged. In the default mode asset then stays null, so Load returns
    /// null.
    /// </summary>
    public AssetBundleWrapper(AssetBundle _asset,string path,bool isLoadAll=false)
    {
        if (_asset == null)
        {
            Debug.LogError("加入空的AB,请检查"+path);
        }
        // Both prefixes come from the bundle path. For "prefabs/uiprefabs/panel/shop.assetbundle",
        // prefabPrefix becomes "panel/shop/" and resPrefix becomes "ui/shop/". Load and LoadSprite
        // prepend the same prefixes, so callers pass only the bare asset name.
        prefabPrefix = path.Replace(UI_PREFABS_URL, "").Replace(".assetbundle", "/");
        resPrefix = path.Replace(ROOT_URL,"ui/").Replace(".assetbundle", "/");
        
        if (!isLoadAll)
        {
            asset = _asset;
        }
        else
        {
            assetDic = new Dictionary<string, UnityEngine.Object>();
            var objs = _asset.LoadAllAssets();
            foreach(var o in objs)
            {
                // Transforms are keyed by their bare name, GameObjects by prefabPrefix plus name,
                // and every other asset by resPrefix plus name. A repeated key keeps the last
                // asset loaded.
                if (o is UnityEngine.Transform)
                {
                    assetDic[o.name] = o;
                }
                else if (o is UnityEngine.GameObject)
                {
                    
                    assetDic[prefabPrefix + o.name] = o;
                }
                else if (isResource(o.name))
                {
                    assetDic[resPrefix + o.name] = o;
                }
                else
                {
                    assetDic[resPrefix + o.name] = o;
                }
            }
            // Unload(false) drops the bundle but keeps the objects just loaded, which assetDic now
            // holds. Because asset stays null, every lookup goes through the dictionary alone.
            _asset.Unload(false);
        }
    }

    /// <summary>
    /// Async form of the load-all path, with the same keys and the same closing Unload(false).
    /// </summary>
    IEnumerator LoadAssertAsync(AssetBundle assert)
    {
        var createRequest = assert.LoadAllAssetsAsync();
        yield return createRequest;
        var objs = createRequest.allAssets;
        assetDic = new Dictionary<string, UnityEngine.Object>();
        foreach (var obj in objs)
        {
            if (obj is UnityEngine.Transform)
            {
                assetDic[obj.name] = obj;
            }
            else if (obj is UnityEngine.GameObject)
            {

                assetDic[prefabPrefix + obj.name] = obj;
            }
            else if (isResource(obj.name))
            {
                assetDic[resPrefix + obj.name] = obj;
            }
            else
            {
                assetDic[resPrefix + obj.name] = obj;
            }
        }
        assert.Unload(false);
    }

    public void Unload(bool unLoadAllObjects)
    {
        if (asset != null)
        {
            asset.Unload(unLoadAllObjects);
        }
        else
        {
            if (assetDic == null)
                return;

            // Passes allowDestroyingAssets only when unLoadAllObjects is true. It then clears the
            // map, so later lookups miss.
            foreach (var v in assetDic.Values)
            {
                if (unLoadAllObjects)
                {
                    GameObject.DestroyImmediate(v, true);
                }
                else
                {
                    GameObject.DestroyImmediate(v);
                }

            }
            assetDic.Clear();

        }
    }

    public UnityEngine.Object Load(string name)
    {
        // Checks the cache first under prefabPrefix. Only on a miss is a kept bundle asked, using
        // the bare name.
        if (assetDic != null && assetDic.ContainsKey(prefabPrefix + name))
            return assetDic[prefabPrefix + name];
        else if (asset != null)
        {
            var o=asset.LoadAsset(name);
            InsertTexture(o);
			return o;
        }
        else
            return null;
    }

    public Sprite LoadSprite(string name)
    {
        if (assetDic != null && assetDic.ContainsKey(resPrefix + name))
            return assetDic[resPrefix + name] as Sprite;
        else if (asset != null)
        {
            var o = asset.LoadAsset<Sprite>(name);
            InsertTexture(o);
			return o;
        }
        else {
            Loger.Log("暂时不支持此接口!!!!");
            return null;
        }
    }

    public UnityEngine.Object[] LoadAll()
    {
        if (asset != null)
        {
            return asset.LoadAllAssets();
        }
        else
        {
            return GetAllFromDic().ToArray();
        }
    }


    public List<UnityEngine.Object> GetAllFromDic()
    {
        List<UnityEngine.Object> res=new List<UnityEngine.Object>();
        // Copies the values into a new list, so callers may change it without touching assetDic.
        // It expects the load-all mode, where assetDic is set.
        foreach (var v in assetDic.Values)
        {
            res.Add(v);
        }
        return res;
    }

    /// <summary>
    /// Counts how often Load or LoadSprite returned each texture. A sprite counts under the texture
    /// it draws from.
    /// </summary>
    Dictionary<Texture, int> usedTexture=new Dictionary<Texture, int>();
    void InsertTexture(UnityEngine.Object o)
    {
        if (isSprite(o))
        {
            Texture2D t = (o as Sprite).texture;
            if (usedTexture.ContainsKey(t))
            {
                usedTexture[t]++;
            }
            else
            {
                usedTexture[t] = 1;
            }
        }
        else if (isTexture(o))
        {
            Texture2D t = (o as Texture2D);
            if (usedTexture.ContainsKey(t))
            {
                usedTexture[t]++;
            }
            else
            {
                usedTexture[t] = 1;
            }
        }
    }

    public void DestroyUsedTexture()
    {
        // Destroys each counted texture as an asset and forgets them all. It then unloads a kept
        // bundle, while its other loaded objects stay alive.
        foreach (var v in usedTexture.Keys)
        {
            GameObject.DestroyImmediate(v, true);
        }
        usedTexture.Clear();

        if (asset != null)
            asset.Unload(false);
    }
   
    bool isResource(string name)
    {
        return false;
    }

    bool isSprite(UnityEngine.Object o)
    {
        if (o is Sprite) return true;
        return false;
    }

    bool isTexture(UnityEngine.Object o)
    {
        if (o is Texture2D) return true;
        return false;
    }

    public void Dispose()
    {

    }

}
