/*
 * Downloads one URL into a file on the calling thread, resuming from a partial file when size
 * checking is on. Load picks a start offset from the file on disk, requests the remaining range
 * and copies the body in 1 KB chunks. It reports the outcome only through state. EndLoad closes
 * the file and aborts the request from outside.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using UnityEngine;

public class HttpItem {
	public enum STATE
	{
        NONE = 0,

        START = 1,
        LOADING = 2,
        END = 3,

        ERROR = 4,              //解压出错
        DOWN_ERROR = 5,         //不能断点下载了
        SOCKET_ERROR = 6,        //网络出错
	}

	//下载地址
	public string url = string.Empty;
	//保存地址
	public string saveFile = string.Empty;
	//下载完成的时候
    public Action OnComplete = null;
	
	//如果出错，记得网络链接是否通畅
	public string error = string.Empty;
	//下载状态
	public HttpItem.STATE state = STATE.START;
	
	//当前文件大小
    public long loadLength = 0;
	//文件最大值
	public long size = 0;

    //是否检测文件大小
    bool isCheckSize = true;

    FileStream saveStream;
	HttpWebRequest myRequest = null;
	HttpWebResponse webResponse = null;
    

    public HttpItem(string url, string saveFile, float size, Action OnComplete,bool isCheckSize = true) {
		this.url = url;
		this.saveFile = saveFile;
        this.OnComplete = OnComplete;
		
		// The expected size arrives as a float and is rounded to whole bytes.
		this.size = Convert.ToInt64 (size);
        this.isCheckSize = isCheckSize;
	}

	//关闭
	public void EndLoad()
	{
		state = STATE.NONE;

        if (saveStream != null)
            saveStream.Close();
				
		if (myRequest != null)
			myRequest.Abort ();
		
		if (webResponse != null)
			webResponse.Close ();
	}

	public void Load()
	{
        state = STATE.LOADING;

        long startPos = 0;

        // With size checking off, the file is always recreated and the download starts at zero.
        if (isCheckSize == false) {
            saveStream = new FileStream(saveFile, FileMode.Create);
            startPos = 0;
        } else if (File.Exists(saveFile)) {
            saveStream = File.OpenWrite(saveFile);
            startPos = saveStream.Length;
            // The stream opens at position 0, so seeking by its length from the current position
            // moves to the end, where new bytes are appended.
            saveStream.Seek(startPos, SeekOrigin.Current);
            // A file larger than the expected size is discarded and the download restarts; e.g.
            // with size 0, any existing non-empty file is recreated.
            if (size < startPos) {
                saveStream.Close();
                saveStream = new FileStream(saveFile, FileMode.Create);
                startPos = 0;
            } else if (startPos > 0 && Mathf.Abs(size - startPos) < 100) {
                saveStream.Close();
                state = HttpItem.STATE.END;
                return;
            }
        } else {
            saveStream = new FileStream(saveFile, FileMode.Create);
            startPos = 0;
        }
		
		try {
            myRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            myRequest.KeepAlive = true;
			myRequest.AllowAutoRedirect = true;
            // Asking for identity encoding keeps ContentLength equal to the bytes actually
            // written.
            myRequest.Headers.Add("Accept-Encoding","identity");
            if (startPos > 0) {
                // Requests only the bytes after what is already on disk; e.g. with 2000 bytes
                // present, it asks for the range starting at offset 2000.
                myRequest.AddRange((int)startPos);
            }
            webResponse = (HttpWebResponse)myRequest.GetResponse();
            Stream stream = webResponse.GetResponseStream();
			
			byte[] bytes = new byte[1024];
			int osize = 0;
            while ((osize = stream.Read(bytes, 0, 1024)) > 0) {
				saveStream.Write(bytes, 0, osize);
				loadLength += osize;
			}

            // loadLength counts only bytes from this request, and the ContentLength of a range
            // reply covers only the remaining part, so this checks that the whole reply arrived.
            if (webResponse.ContentLength <= loadLength) {
                state = STATE.END;
            } else {
                state = STATE.SOCKET_ERROR;
            }

			saveStream.Close ();
			stream.Close ();
			webResponse.Close ();
			myRequest.Abort ();
		}catch(Exception) {
			if (saveStream != null) saveStream.Close ();
			if(webResponse != null)webResponse.Close();
			if(myRequest != null)myRequest.Abort();
            // Any exception, including a failed range request, ends as DOWN_ERROR.
            state = STATE.DOWN_ERROR;
		}
	}
}
