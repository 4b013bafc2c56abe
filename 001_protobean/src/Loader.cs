/*
 * Wraps one WWW download as a coroutine and reports the outcome as a LOAD_COMPLETE or LOAD_ERROR
 * event, each carrying the loader itself as data. On success the response is kept in content and
 * an AssetBundle is extracted, unless the url contains "skill" or "action". The bundle is taken
 * directly, or after Common.handleBundleByte when the data lacks a Unity bundle header. On failure
 * the loader is reset and errorTime is incremented, which a caller such as a queue can read
 * through ErrorTime to decide on retries.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 资源加载实体类
/// </summary>
public class Loader : EventDispatcher
{
	private static int instanceNum = 0;
    /// <summary>
    /// 已经加载过的资源
    /// </summary>
    /// <typeparam name="string"></typeparam>
    /// <typeparam name="bool"></typeparam>
    /// <returns></returns>
    static Dictionary<string, bool> loadedAssets = new Dictionary<string, bool>();

	public int id;
	public string type;
	public string name;
	public string url;
	public int priority;
	public bool isLoading;
	public bool isComplete;
	public WWW content;
    private AssetBundle asset;
    public string error;
	public int status = 0;
    private int version;
    private int errorTime = 0;

	public Loader(string _url, int _version =0)
	{
		// The static counter gives every instance a distinct name, such as loader_0, loader_1.
		name = "loader_" + (instanceNum++);
		url = _url;
        version = _version;
	}

	public IEnumerator Load()
	{
		isLoading = true;
		WWW www;
		// Status 1 marks a retry: the request is the same, but the miss is logged and a successful
		// response is also written to disk below.
		if (status == 0) {
			Debug.Log ("LoaderLoader" + url);
			www = new WWW (url);
		} else {
			Loger.LogError ("ERROR!!!! 没有找到资源: " + shortPath);
            www = new WWW (url);
		}
		yield return www;
		if (www.error != null) {
			error = www.error;
			www.Dispose();
			Reset ();
			LoadError ();
		} else {
			content = www;

			//缓存WWW
			if(Application.platform == RuntimePlatform.WindowsPlayer) // windows的比较特殊
			{
				Util.WriteDownLoadedFile(url, www.bytes);
			}
			if (status == 1) {
				Util.WriteDownLoadedFile(www.url, www.bytes);
			}

			if (url.IndexOf ("skill") != -1 || url.IndexOf ("action") !=-1) {
			} else if(content != null){
				if (content.bytes != null && content.bytes.Length != 0) {
					// Bundles whose first seven bytes read "UnityWe" or "UnityFS", in any case,
					// are loaded as they are; anything else is treated as encoded data.
					string header = Encoding.ASCII.GetString(content.bytes, 0, 7);
					if (header.ToLower() != "unitywe" && header.ToLower() != "unityfs")
					{
						// 处理加密的byte[]后从内存加载
						byte[] bytes = Common.handleBundleByte (content.bytes);
						AssetBundleCreateRequest abcr = AssetBundle.LoadFromMemoryAsync(bytes);
						yield return abcr;
						asset = abcr.assetBundle;
						if(! abcr.isDone)
						{
							Debug.LogError(
								"error , assetbundle create fail, url = " + url + ", progress : " + abcr.progress);
						}

					} else {
						//未加密的资源直接取AssetBundle
						asset = content.assetBundle;
					}
				} else {
                    asset = content.assetBundle;
                }

			}
			LoadComplete ();
		}
		yield break;
	}

	public AssetBundle GetAssetBundle()
	{
		return asset;
	}


	private void LoadComplete(){
		isComplete = true;
		isLoading = false;
		dispatchEventWith (UEvent.LOAD_COMPLETE, false, this);
	}

	private void LoadError(){
		errorTime ++;
		isComplete = false;
		isLoading = false;
		dispatchEventWith (UEvent.LOAD_ERROR, false, this);
	}

	public string shortPath
	{
		get
		{
			return Common.GetAssetsPathSuffix(url);
		}
	}

	//内存引用和资源引用全部干掉
	public  void Dispose()
	{
		removeEventListeners (null);
		name = null;
		url = null;
		if (content != null) {
            // Only the bundle reached through content is unloaded here; the asset field filled by
            // the memory path is released by Reset, not by this method.
            if (content.assetBundle != null)
            {
                //null 之前必须有unload资源
                content.assetBundle.Unload(false);
            }
            content.Dispose ();
		}
		content = null;
	}

	//清除引用 防止unload的内存错误
	public void ClearRef()
	{
		// Drops the WWW and the listeners without unloading any bundle, so loaded bundles and
		// their assets stay in memory.
		name = null;
		url = null;
		if (content != null) {
			content.Dispose ();
		}
		content = null;
		removeEventListeners (null);
	}

	public void Reset()
	{
		isLoading = false;
		isComplete = false;
		if (content != null) {
			content.Dispose ();
		}
		content = null;

		if (asset != null) {
			asset.Unload (false);
		}
		asset = null;
	}

    public int ErrorTime
    {
        get { return errorTime; }
    }
}
