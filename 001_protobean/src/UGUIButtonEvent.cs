/*
 * Wires click handlers onto a UGUI Button, adding the component if needed. Each OnClick call adds
 * another listener rather than replacing the old one, so repeated calls stack until
 * RemoveClickEvents clears them all. The single static auidioUrl is shared by every button and is
 * played before each handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UGUIButtonEvent {
    public static string auidioUrl = "";
    public static void PlayAudio() {
        if(!string.IsNullOrEmpty(auidioUrl)){
            AudioManager.ins.Play(auidioUrl);
        }
    }

    public static void OnClick(GameObject obj, System.Action onclickFunc) {
        Button bt = obj.GetComponent<Button>();
        if (bt == null) {
           bt = obj.AddComponent<Button>();
        }
        bt.onClick.AddListener(delegate() {
            //防止eventtrigger和button冲突
            EventTriggerListener eventTrigger = obj.GetComponent<EventTriggerListener>();
            if(eventTrigger != null && eventTrigger.onClick != null){
                eventTrigger.onClick(obj);
            }
            PlayAudio();
            onclickFunc();
        });
    }

    public static void OnClick(GameObject obj, System.Action<object> onclickFunc, object data) {
        Button bt = obj.GetComponent<Button>();
        if (bt == null) {
            bt = obj.AddComponent<Button>();
        }
        bt.onClick.AddListener(delegate() {
            PlayAudio();
            // data is captured when the listener is added, so every later click passes that same
            // value.
            onclickFunc(data);
        });
    }

    public static void OnClick<T>(GameObject obj, System.Action<T> onclickFunc, T data) {
		Button bt = obj.GetComponent<Button>();
		if (bt == null) {
			bt = obj.AddComponent<Button>();
		}
		bt.onClick.AddListener(delegate() {
            PlayAudio();
            onclickFunc(data);
		});
	}
		
    public static void RemoveClickEvents(GameObject obj) {
        Button bt = obj.GetComponent<Button>();
        if (bt != null) {
            bt.onClick.RemoveAllListeners();
        }
    }
}
