/*
 * Lazily provides one shared MonoBehaviour on which static code can start coroutines.
 */
using System;
using UnityEngine;

public class CoroutineMgr : MonoBehaviour {
	private static CoroutineMgr _instance;
	private static readonly object syncRoot = new object(); // 线程锁
	public static CoroutineMgr instance {
		get {
			if (_instance == null) {
				lock (syncRoot) {
					if (_instance == null) {
						// Reuses an instance already in the scene; otherwise creates a GameObject
						// named after the class and keeps it across scene loads.
						_instance = FindObjectOfType (typeof(CoroutineMgr)) as CoroutineMgr;
						if (_instance == null) {
							GameObject singleton = new GameObject (typeof(CoroutineMgr).Name);
							_instance = singleton.AddComponent<CoroutineMgr> ();
                            singleton.name = typeof(CoroutineMgr).Name; 
							UnityEngine.Object.DontDestroyOnLoad (singleton);
						}
					}
				}
			}
			return _instance;
		}
	}
}
