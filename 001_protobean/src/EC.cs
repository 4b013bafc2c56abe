/*
 * Static string-keyed event hub. Listeners taking an object and listeners taking nothing are kept
 * in separate maps, so dispatch(msg, param) reaches only the first kind and dispatch(msg) only the
 * second. A third map holds at most one return-valued callback per message, reached through call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 事件中心
public class EC {
	public EC() {}


	public static Dictionary<string, List<Action<object>>> msgHandler1 = new Dictionary<string, List<Action<object>>>();
	public static Dictionary<string, List<Action>> msgHandler0 = new Dictionary<string, List<Action>>();

	private static Dictionary<string, ECCallBack> callBackDictionary = new Dictionary<string, ECCallBack>();

	public static void AddListener(string msg, Action<object> handler) {
		if (!msgHandler1.ContainsKey(msg)) {
			msgHandler1[msg] = new List<Action<object>>();
		}
		// Removing first keeps each handler at most once per message, so registering twice does
		// not make it fire twice.
		RemoveListener(msg, handler);
		msgHandler1[msg].Add(handler);
	}

	public static void AddListener(string msg, Action handler) {
		if (!msgHandler0.ContainsKey(msg)) {
			msgHandler0[msg] = new List<Action>();
		}
		RemoveListener(msg, handler);
		msgHandler0[msg].Add(handler);
	}

	public static void AddCallBack(string msg, ECCallBack fun) {
		if (callBackDictionary.ContainsKey(msg)) {
			Debug.Log (msg + "回调被覆盖, 请检查");
		}
		// A later callback replaces the earlier one; the log is the only warning.
		callBackDictionary[msg] = fun;
	}

	public static void RemoveListener(string msg, Action<object> handler) {
		if (msgHandler1.ContainsKey(msg)) {
			List<Action<object>> list = msgHandler1[msg];
			for (int i = list.Count - 1; i >= 0; i--) {
				Action<object> act = list[i];
				if (act == handler) {
					int index = list.IndexOf(act);
					if (index != -1) {
						list.RemoveAt(index);
					}
					break;
				}
			}
		}
	}


	public static void RemoveListener(string msg, Action handler) {
		if (msgHandler0.ContainsKey(msg)) {
			List<Action> list = msgHandler0[msg];
			for (int i = list.Count - 1; i >= 0; i--) {
				Action act = list[i];
				if (act == handler) {
					int index = list.IndexOf(act);
					if (index != -1) {
						list.RemoveAt(index);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Drops both listener lists for the message; callbacks added with AddCallBack stay.
	/// </summary>
	public static void RemoveListener(string msg) {
		if (msgHandler0.ContainsKey(msg)) {
			msgHandler0.Remove(msg);
		}
		if (msgHandler1.ContainsKey(msg)) {
			msgHandler1.Remove(msg);
		}
	}


	public static void dispatch(string msg, object param) {
		if (msgHandler1.ContainsKey(msg)) {
			List<Action<object>> list = msgHandler1[msg];
			// Walking backwards runs handlers in reverse order of registration, and a handler that
			// removes itself during dispatch does not cause the remaining handlers to be skipped.
			for (int i = list.Count - 1; i >= 0; i--) {
				Action<object> act = list[i];
				act(param);
			}
		}
	}

	public static void dispatch(string msg) {
		if (msgHandler0.ContainsKey(msg)) {
			List<Action> list = msgHandler0[msg];
			for (int i = list.Count - 1; i >= 0; i--) {
				Action act = list[i];
				act();
			}
		}
	}

	public static object call(string msg, object param) {
		if (callBackDictionary.ContainsKey(msg)) {
			ECCallBack fun = callBackDictionary[msg];
			return fun(param);
		}
		// With no callback registered this returns null, the same as a callback that returns null.
		return null;
	}
}
