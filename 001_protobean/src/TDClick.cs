/*
 * Lets code attach click handlers to 3D objects. Registration makes sure the object has a
 * BoxCollider and stores the handler in static maps. On each left mouse press, Update on any
 * active TDClick raycasts from Camera.main and runs both handler kinds registered for the object
 * that was hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TDClick : MonoBehaviour {

	private static Dictionary<GameObject, Action> eventDic_0 = new Dictionary<GameObject, Action>();
	private static Dictionary<GameObject, Action<RaycastHit>> eventDic_1 = new Dictionary<GameObject, Action<RaycastHit>>();

	public static void Click(GameObject obj, Action action){
		Click(obj, action, Vector3.zero, Vector3.one);
	}

	public static void Click(GameObject obj, Action action, Vector3 center, Vector3 size){
		BoxCollider bc = obj.GetComponent<BoxCollider>();
		if(bc == null){
			bc = obj.AddComponent<BoxCollider>();
		}
		// Passing Vector3.zero or Vector3.one keeps the collider's current center or size.
		if(center != Vector3.zero){
			bc.center = center;
		}
		if(size != Vector3.one){
			bc.size = size;
		}
		// Each object holds one handler per kind; registering again replaces the previous one.
		eventDic_0[obj] = action;
	}


	public static void Click(GameObject obj, Action<RaycastHit> action){
		BoxCollider bc = obj.GetComponent<BoxCollider>();
		if(bc == null){
			bc = obj.AddComponent<BoxCollider>();
		}
		eventDic_1[obj] = action;
	}

	public static void RemoveClick(GameObject obj){
		// Entries are set to null rather than removed, and Update skips null entries.
		if(eventDic_0.ContainsKey(obj))eventDic_0[obj] = null;
		if(eventDic_1.ContainsKey(obj))eventDic_1[obj] = null;
	}

	void Start () {
    }

    void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit ;
			if (Physics.Raycast(ray, out hit))
			{
				GameObject obj = hit.transform.gameObject;
				if(eventDic_0.ContainsKey(obj) && eventDic_0[obj] != null){
					eventDic_0[obj]();
				}

				if(eventDic_1.ContainsKey(obj) && eventDic_1[obj] != null){
					eventDic_1[obj](hit);
				}
			}
		}
	}
}
