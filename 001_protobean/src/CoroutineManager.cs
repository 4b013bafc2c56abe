/*
 * Shares one scene object, stored in Awake, that runs coroutines for other code and schedules
 * delayed actions through TimerManager with an empty key.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoroutineManager : MonoBehaviour
{
	private static CoroutineManager instance;

	public static CoroutineManager ins
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
	}


	public void StartLoader(IEnumerator loader)
	{
		StartCoroutine(loader);
	}

	public void DelayInvoke(Action action,float delaySeconds){
		TimerManager.ins.AddTimer(this, "", delaySeconds, action);
	}


}
