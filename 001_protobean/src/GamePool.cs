/*
 * Hands out material instances for UI images and sprites, cached per texture in static
 * dictionaries, with one dictionary per effect: ETC alpha, colored ETC, half, gray, half-gray and
 * color change. Each cache miss loads a template material from Resources and instantiates a copy,
 * so callers that use the same texture share one instance. Texture names decide the path: a name
 * containing "etc" goes to the half or half-gray shaders, and a name containing "png" to the plain
 * ones. Cached entries stay until DestroyMaterial removes them. An AssetBundle passed to SetAssets
 * is kept so that Dispose can unload it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePool {

    /// <summary>
    /// Each dictionary maps a texture to the one material instance used for it under that effect;
    /// separate dictionaries let one texture hold several effect materials at once.
    /// </summary>
    static  Dictionary<Texture2D, Material> mtDic = new Dictionary<Texture2D, Material>();
    static  Dictionary<Texture2D, Material> mtGrayDic = new Dictionary<Texture2D, Material>();
    static  Dictionary<Texture2D, Material> mtColorDic = new Dictionary<Texture2D, Material>();
    static  Dictionary<Texture2D, Material> mtHalfDic = new Dictionary<Texture2D, Material>();
    static  Dictionary<Texture2D, Material> mtHalfGrayDic = new Dictionary<Texture2D, Material>();
   

    //变色
    static Dictionary<Texture2D, Material> mtChangeColorDic = new Dictionary<Texture2D, Material>();

    //得到ETC的材质
    public static Material GetETCMaterial(Texture2D _alphaTexture) {
        if (_alphaTexture == null) {
            Debug.LogError("_alphaTexture:"+ _alphaTexture);
        }
        // A cache hit returns the shared instance; otherwise the UIETC template is copied and the
        // texture is bound as _AlphaTex, which is also what RecycleMaterial reads to put a
        // material back.
        if (mtDic.ContainsKey(_alphaTexture)) {
            return mtDic[_alphaTexture];
        }
        Material m = GameObject.Instantiate(GetMaterial ("shader/UIETC"));
        m.SetTexture("_AlphaTex", _alphaTexture);
        mtDic[_alphaTexture] = m;
        return m;
    }

    public static Material GetColorETCMaterial(Texture2D _alphaTexture) {
        if (mtColorDic.ContainsKey(_alphaTexture)) {
            return mtColorDic[_alphaTexture];
        }
        // Works like GetETCMaterial, but from the ColorUIETC template and with a separate cache.
        Material m = GameObject.Instantiate(GetMaterial("shader/ColorUIETC"));
        m.SetTexture("_AlphaTex", _alphaTexture);
        mtColorDic[_alphaTexture] = m;
        return m;
    }

    /// <summary>
    /// 得到半角和灰色
    /// </summary>
    public static Material GetBaShader(Texture2D halfTexture) {
        // Textures without "etc" in the name get the shared Sprites-Default material, not a
        // per-texture copy.
        if (halfTexture.name.IndexOf("etc") == -1) {
            return Resources.Load<Material>("shader/Sprites-Default");
        }
        // Shares mtHalfDic with GetHalfMaterial(Texture2D), so both return the same instance for a
        // texture.
        if (mtHalfDic.ContainsKey(halfTexture)) {
            return mtHalfDic[halfTexture];
        }
        Material m = halfMt = GameObject.Instantiate(GetMaterial("shader/HALF"));
        mtHalfDic[halfTexture] = m;
        return m;
    }

    public static Material GetHalfMaterial(Texture2D halfTexture) {
        if (halfTexture.name.IndexOf("etc") == -1) {
            // Non-ETC textures get null; the Sprite and Image overloads pass that on, and
            // SetHalfMaterial then leaves the material unchanged.
            return null;
        }
        if (mtHalfDic.ContainsKey(halfTexture)) {
            return mtHalfDic[halfTexture];
        }
        Material m = halfMt = GameObject.Instantiate(GetMaterial("shader/HALF"));
        mtHalfDic[halfTexture] = m;
        return m;
    }

    public static Material GetHalfMaterial() {
        // Returns the loaded HALF asset itself rather than a cached copy.
        return GetMaterial("shader/HALF");
    }

    public static Material GetHalfMaterial(Sprite sprite) {
        if (sprite == null || sprite.texture == null) {
            return null;
        }
        return GetHalfMaterial(sprite.texture);
    }

    public static Material GetHalfMaterial(UnityEngine.UI.Image image) {
        if (image == null || image.sprite == null) {
            return null;
        }
        return GetHalfMaterial(image.sprite);
    }

    public static void SetHalfMaterial(SpriteRenderer sp) {
        if (sp == null || sp.sprite == null || sp.sprite.texture == null)
            return;
        Material m = GetHalfMaterial(sp.sprite);
        if (m != null) {
            sp.material = m;
        }
    }

    public static void SetHalfMaterial(UnityEngine.UI.Image image) {
        if (image == null || image.sprite == null ) {
            return;
        }
        // Images whose texture name lacks "etc" keep their current material.
        if (image.sprite.texture.name.IndexOf("etc") == -1) {
            return;
        }
        Material m = GetHalfMaterial(image.sprite);
        if (m != null) {
            image.material = m;
        }
    }

    /// <summary>
    /// Holds the latest HALF instance created by GetBaShader or GetHalfMaterial(Texture2D).
    /// </summary>
    static Material halfMt;

    /// <summary>
    /// 得到半角走转灰色
    /// </summary>
    public static Material GetHalfGrayMaterial(Texture2D halfTexture) {
        // Unlike GetHalfMaterial, this does no name check; SetHalfGrayMaterial makes that choice.
        if (mtHalfGrayDic.ContainsKey(halfTexture)) {
            return mtHalfGrayDic[halfTexture];
        }
        Material m = GameObject.Instantiate(GetMaterial("shader/MyHalfShaderGray"));
        mtHalfGrayDic[halfTexture] = m;
        return m;
    }

    public static Material GetHalfGrayMaterial(Sprite sprite) {
        if (sprite == null || sprite.texture == null) {
            return null;
        }
        return GetHalfGrayMaterial(sprite.texture);
    }
    public static Material GetHalfGrayMaterial(UnityEngine.UI.Image image) {
        if (image == null || image.sprite == null) {
            return null;
        }
        return GetHalfGrayMaterial(image.sprite);
    }
    public static void SetHalfGrayMaterial(UnityEngine.UI.Image image) {
        if (image == null || image.sprite == null || image.sprite.texture == null)
            return;
        Texture t = image.sprite.texture;
        // "etc" is checked first, so a name with both markers gets the half-gray material; a name
        // with neither leaves the image unchanged.
        if (t.name.IndexOf("etc") != -1) {
            image.material = GetHalfGrayMaterial(image.sprite);
        }
        else if (t.name.IndexOf("png") != -1) {
            image.material = GetGrayMaterial(image.sprite);
        }
    }


    /// <summary>
    /// 得到改变颜色的材质
    /// </summary>
    public static void SetChangeImgColor(UnityEngine.UI.Image image, Color32 color) {
        if (image == null || image.sprite == null || image.sprite.texture == null)
            return ;

        Texture2D t = image.sprite.texture;
        // The cached instance is reused only while it still has the same color; Material.color
        // reads the _Color property that SetColor writes below.
        if (mtChangeColorDic.ContainsKey(image.sprite.texture) && mtChangeColorDic[image.sprite.texture].color == color) {
            image.material = mtChangeColorDic[image.sprite.texture];
        }
        else {
            // Both checks run, so if a name holds both "etc" and "png", the second instance
            // overwrites the first in the cache and on the image. A name with neither marker
            // changes nothing.
            if (t.name.IndexOf("etc") != -1) {
                Material m = GameObject.Instantiate(GetMaterial("shader/ChangeImgColorHalf"));
                m.SetColor("_Color", color);
                mtChangeColorDic[image.sprite.texture] = m;
                image.material = m;
            }

            if (t.name.IndexOf("png") != -1) {
                Material m = GameObject.Instantiate(GetMaterial("shader/ChangeImgColor"));
                m.SetColor("_Color", color);
                mtChangeColorDic[image.sprite.texture] = m;
                image.material = m;
            }
        }
    }




    /// <summary>
    /// 得到灰色材质
    /// </summary>
    public static Material GetGrayMaterial(Texture2D texture) {
        if (mtGrayDic.ContainsKey(texture)) {
            return mtGrayDic[texture];
        }
        Material m = GameObject.Instantiate(GetMaterial("shader/MyShaderGray"));
        mtGrayDic[texture] = m;
        return m;

    }
    /// <summary>
    /// 得到灰色材质
    /// </summary>
    public static Material GetGrayMaterial(Sprite sprite) {
        if (sprite == null || sprite.texture == null) {
            return null;
        }
        return GetGrayMaterial(sprite.texture);
    }


    /// <summary>
    /// 得到灰色材质
    /// </summary>
    public static Material GetGrayMaterial(UnityEngine.UI.Image image) {
        if (image == null || image.sprite == null) {
            return null;
        }
        return GetGrayMaterial(image.sprite);
    }

    public static void SetGrayMaterial(UnityEngine.UI.Image image) {
        if (image == null || image.sprite == null ) {
            return;
        }

        // There is no name check here, so any sprite gets the MyShaderGray copy; a sprite without
        // a texture sets the material to null.
        image.material = GetGrayMaterial(image.sprite);
    }
   


    public static bool RecycleMaterial(Material mt) {
        if (mt != null) {
            // Puts the material back in the ETC cache under its _AlphaTex texture, replacing any
            // instance already stored there; a material without that texture is refused with
            // false.
            Texture2D texture = mt.GetTexture("_AlphaTex") as Texture2D;
            if (texture != null) {
                mtDic[texture] = mt;
                return true;
            }
        }
        return false;
    }

    public static bool DestroyMaterial(Texture2D texture) {
        // Destroys and removes the texture's entry in five of the caches, with asset destruction
        // allowed; the result is false in every case.
        foreach (Dictionary<Texture2D, Material> dic in new[] { mtDic, mtColorDic, mtHalfDic, mtGrayDic, mtHalfGrayDic }) {
            if (texture != null && dic.ContainsKey(texture)) {
                GameObject.DestroyImmediate(dic[texture], true);
                dic.Remove(texture);
            }
        }
        return false;
    }

    
    public static void SetAssets(AssetBundle asset) {
        // Loads every asset from the bundle and keeps the bundle reference.
        object []ret = asset.LoadAllAssets();
        assetBundle = asset;
    }

    public static void Dispose() {
        if (assetBundle != null) {
            // Unload(false) releases the bundle but leaves assets already loaded from it in
            // memory.
            assetBundle.Unload(false);
        }
    }

    public static Material GetMaterial(string name) {
        // Paths are relative to a Resources folder; a missing asset gives null.
        return Resources.Load<Material>(name);
    }
    public static Shader GetShader(string name) {
        return Resources.Load<Shader>(name);
    }

    static AssetBundle assetBundle;
}
