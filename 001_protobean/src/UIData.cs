/*
 * Describes one UI prefab to load and recycles instances through a static queue: CreateUIdata
 * reuses a queued object when one exists, and Reset clears it and queues it again.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UIData
{
	public static UIData CreateUIdata(string path,string className = "")
	{
		if(queue.Count>0) {
			var retu = queue.Dequeue();
			retu.SetData(path,className);
			return retu;
		}else return new UIData(path,className);
	}

	/// <summary>
	/// isAddBlack and dpendencies are not cleared, so a reused instance keeps their earlier values
	/// unless the caller sets them.
	/// </summary>
	public void Reset(){
		path = "";
		className = "";
		assetbundle = "";
		loadScene = "";
		prefabName = "";
		shortAssetbundle = "";
		data = null;
		transform = null;
		queue.Enqueue(this);
	}

	private static Queue<UIData> queue=new Queue<UIData>();

	private UIData(string p,string c)
	{
		SetData(p,c);
	}

	public void SetData(string p,string c){
		path = p;
		path2 = path+"/";
		className = c;
		
		// E.g. path "ui/Login" gives path2 "ui/Login/", shortAssetbundle "ui/Login.assetbundle"
		// and prefabName "Login".
		shortAssetbundle = p + ".assetbundle";
		assetbundle = Common.GetAssetsPath(shortAssetbundle);
		prefabName = path.Substring(path.LastIndexOf("/")+1);
	}

	public string path = "";
	public string path2 = "";
	public string className = "";
	public string assetbundle = "";
    public string shortAssetbundle = "";
	public string prefabName = "";
	public object data;
	public Transform transform;
	public bool isAddBlack = true;
	public string[] dpendencies = null;
	
	public string loadScene = "";
}
