/*
 * Runs a queue of Loader downloads with at most MAX_THREAD in flight at once. It dispatches
 * LOAD_COMPLETE, with itself as data, once the pending list is empty and no load is outstanding.
 * Finished loaders, and loaders that finally failed, are kept in finishLoading by url for later
 * lookup. A failed load is retried by running the same loader's coroutine again until its
 * ErrorTime reaches MAX_TRY_TIMES.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 加载器队列
/// </summary>
public class QueueLoader : EventDispatcher ,IDisposable
{
    private int MAX_TRY_TIMES = 3;
    public int id;
    public string type;
    public string name;
    private object data; // 参数
    public int MAX_THREAD = 1; // 同时加载数量
    private int currentThreadCount = 0;
    private List<Loader> loaderList;
    public Dictionary<string, Loader> finishLoading;
    private bool isStarting;
    /// <summary>
    /// 加载失败，继续加载剩下资源
    /// </summary>
    public bool ignoreLoadError = false;

    public QueueLoader(string _name = null, int maxThread = 1)
    {
        name = _name;
        MAX_THREAD = maxThread;
        loaderList = new List<Loader>();
        finishLoading = new Dictionary<string, Loader>();
    }

    public Loader Add(string path)
    {
        // Duplicates are detected only among loaders still waiting to start, not among in-flight
        // or finished ones; a duplicate path returns null.
        foreach (var l in loaderList) {
            if (l.url == path) {
                return null;
            }
        }

        Loader loader = new Loader(path);
        AddEvents(loader);
        loaderList.Add(loader);
        return loader;
    }

    public void Start()
    {
        // An empty queue returns without dispatching LOAD_COMPLETE.
        if (loaderList.Count == 0)
        {
            return;
        }

        if (isStarting)
        {
            LoadNextItem();
        }
        else
        {
            isStarting = true;
            LoadNextItem();
        }
    }

    /// <summary>
    /// 加载下一个资源
    /// </summary>
    private void LoadNextItem()
    {
        if (loaderList.Count > 0)
        {
            if (currentThreadCount < MAX_THREAD)
            {
                Loader loader = loaderList[0];
                loaderList.RemoveAt(0);
                LoadItem(loader);
                currentThreadCount++;
                // The recursion fills free slots: with MAX_THREAD 2 and three queued items, two
                // start here and the third waits until a completion handler calls back in.
                LoadNextItem();   //通过currentThreadCount来控制LoadNextItem加载数
            }
        }
        else // 全部下载完成
        {
            if (currentThreadCount == 0) // 所有线程都完成了
            {
                isStarting = false;
                dispatchEventWith(UEvent.LOAD_COMPLETE, false, this);
            }
        }
    }

    private void LoadItem(Loader loader)
    {
        CoroutineManager.ins.StartCoroutine (loader.Load ());
    }

    private void AddEvents(Loader loader)
    {
        loader.AddEventListener(UEvent.LOAD_COMPLETE, HandleItemLoadComplete);
        loader.AddEventListener(UEvent.LOAD_ERROR, HandleItemLoadError);
    }

    private void RemoveEvents(Loader loader)
    {
        loader.removeEventListeners(null);
    }
    private void HandleItemLoadComplete(UEvent ue)
    {
        Loader loader = ue.data as Loader;
        RemoveEvents(loader);

        currentThreadCount--;
        finishLoading[loader.url] = loader;  
        LoadNextItem();
    }

    private void HandleItemLoadError(UEvent ue)
    {
        Loader loader = ue.data as Loader;
        // LoadError has already incremented ErrorTime, so with MAX_TRY_TIMES 3 the first error
        // retries plainly, the second sets status 1 and retries, and the third gives up.
        if (loader.ErrorTime == MAX_TRY_TIMES - 1) // 尝试
        {
            loader.status = 1;
            LoadItem(loader);
        }
        else if (loader.ErrorTime >= MAX_TRY_TIMES)
        {
            currentThreadCount--;
			finishLoading[loader.url] = loader;
            RemoveEvents(loader);
            // Without ignoreLoadError the queue does not advance from here, so the remaining items
            // are not started and LOAD_COMPLETE is not dispatched.
            if (ignoreLoadError)
            {
                LoadNextItem();
            }
            Loger.LogError("After " + MAX_TRY_TIMES + " times try , I comfirm resources can't not beloaded :" + loader.url + " error: " + loader.error);
        }
        else
        {
            LoadItem(loader);
        }
    }

    public Loader GetLoader(string path)
    {
        if (finishLoading.ContainsKey(path))
        {
            return finishLoading[path];
        }
        return null;
    }
    /// <summary>
    /// 移除并释放资源引用
    /// </summary>
    /// <param name="loader"></param>
    public bool RemoveLoader(Loader loader)
    {
        // Only the dictionary entry is removed; the loader itself is not disposed.
        if (finishLoading.ContainsKey(loader.url))
        {
            finishLoading.Remove(loader.url);
            return true;
        }
        return false;
    }

    public object LoadParamData
    {
        get { return data; }
        set { data = value; }
    }

    public int MaxTryTime
    {
        set { MAX_TRY_TIMES = value; }
    }

    public List<Loader> GetFinishList()
    {
        List<Loader> res = new List<Loader>();
        foreach (Loader li in finishLoading.Values)
        {
            res.Add(li);
        }

        return res;
    }

    public void Dispose()
    {
        foreach (Loader li in finishLoading.Values)
        {
            li.Dispose();
        }
    }

    public void ClearRef()
    {
			foreach (Loader li in finishLoading.Values) {
				li.ClearRef ();
			}
			loaderList.Clear ();
			loaderList = null;
			finishLoading.Clear ();
			finishLoading = null;
    }
    public void Reset()
    {
        // After Reset or ClearRef both collections are null, so the queue cannot be used again;
        // ClearRef drops references without unloading bundles, while this method unloads them
        // through Loader.Dispose.
        foreach (Loader li in finishLoading.Values)
        {
            li.Dispose();
			
        }
		loaderList.Clear ();
		loaderList = null;
		finishLoading.Clear ();
		finishLoading = null;
    }
}
