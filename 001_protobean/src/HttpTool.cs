/*
 * Runs one HttpItem download on a worker thread and reports the result back on Unity's main
 * thread. StartLoad stores the data and callbacks and starts Run. Run blocks in HttpItem.Load,
 * copies the final state, calls onComplete on the worker thread and clears the static instance.
 * Update, on the main thread, polls state; on END or an error state it calls callBack or
 * errorCallBack once and destroys the GameObject, so each download gets its own object.
 */
using System;
using System.Threading;
using UnityEngine;

public class HttpTool:MonoBehaviour {
	private static HttpTool instance;
    public static HttpTool ins {
        get {
            // The component is created on first use on a new GameObject; Run clears instance when
            // it finishes, so the next access builds a fresh one.
            if (instance == null) {
                GameObject go = new GameObject("HttpTool");
                instance = go.AddComponent<HttpTool>();
            }

            return instance;
        }
    }

    /// <summary>
    /// Written by the worker thread in Run and read each frame by Update.
    /// </summary>
    public HttpItem.STATE state = HttpItem.STATE.NONE;
    HttpItem loadItem;
    Thread thread;

    public Data data;
    Action<HttpTool> onComplete;
    Action<object> callBack;
    Action<string> errorCallBack;

    public class Data{
        public string url;
        public string save;
        public float size;

        public HttpItem.STATE state;

        public Data(string url, string save, float size = 0) {
            this.url = url;
            this.save = save;
            this.size = size;
        }
    }

    public void Run() {
        state = HttpItem.STATE.LOADING;
        // Passes no completion callback and leaves size checking on, so a partial file at
        // data.save is resumed.
        HttpItem item = this.loadItem = new HttpItem(data.url, data.save, data.size, null);
        item.Load();
        state = data.state = item.state;
        loadItem = null;
        if (onComplete != null) {
            // onComplete runs on the worker thread, where most Unity API calls are not allowed.
            onComplete(this);
        }

        instance = null;

        thread = null;
    }

	// Update is called once per frame
	void Update () {
		// NONE and LOADING do nothing, and START has no case, so Update waits until Run publishes
		// the final state.
		switch (state) {
        case HttpItem.STATE.NONE:
            break;
        case HttpItem.STATE.END:
            if (this.callBack != null) {
                this.callBack(null);
            }
            Destroy(gameObject);
            break;
        case HttpItem.STATE.ERROR:
            if (this.errorCallBack != null) {
                this.errorCallBack("解压出错，请重新下载！");
            }
            Destroy(gameObject);
            break;
        case HttpItem.STATE.DOWN_ERROR:
            if (this.errorCallBack != null) {
                this.errorCallBack("您当前的不能同步数据了，请退出游戏重新登录！");
            }
            Destroy(gameObject);
            break;
        case HttpItem.STATE.LOADING:
            break;
        case HttpItem.STATE.SOCKET_ERROR:
            if (this.errorCallBack != null) {
                this.errorCallBack("检测到不能同步数据，请再可同步数据时重新下载或前往官网寻找客服");
            }
            Destroy(gameObject);
            break;
        }
    }
	
	public void Load(Data _data,Action<HttpTool> onComplete, Action<object> callBack, Action<string> errorCallBack)
	{
        // Load only forwards to StartLoad, which repeats this check.
        if (state == HttpItem.STATE.LOADING) {
            Debug.Log("Already loading!");
            return;
        }
        this.StartLoad(_data,onComplete, callBack, errorCallBack);
	}

    public void StartLoad(Data _data, Action<HttpTool> onComplete, Action<object> callBack, Action<string> errorCallBack) {
        if (state == HttpItem.STATE.LOADING) {
            Debug.Log("Already loading!");
            return;
        }
        data = _data;
        this.onComplete = onComplete;
        this.callBack = callBack;
        this.errorCallBack = errorCallBack;
        state = HttpItem.STATE.LOADING;
        // Run executes on the new thread, and Update picks up its result through state.
        thread = new Thread(this.Run);
        thread.Start();
    }
	
	//关闭
	public void EndLoad()
	{
        if (thread != null) {
            thread = null; // not aborted: ending loadItem below makes its Load return
        }

        // Ending the item closes its file and aborts its request.
        if(loadItem != null) {
            loadItem.EndLoad();
            loadItem = null;
        }
		Destroy (gameObject);
	}

    void OnDestroy() {
        if (thread != null) {
            thread = null; // not aborted: ending loadItem below makes its Load return
        }

        if (loadItem != null) {
            loadItem.EndLoad();
            loadItem = null;
        }
    }
}
