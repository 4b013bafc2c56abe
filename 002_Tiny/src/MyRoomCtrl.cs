/*
 * Shows the rooms the player owns. Start adds a vertical layout to the list content and starts
 * RequestMyRoom, which posts the room-list request and fills list from the reply's room array.
 * InitMyRoom then creates one MyRoomItem row per entry. A list passed in earlier through OnData is
 * replaced whenever the request succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using LitJson;

public class MyRoomCtrl : BaseView
{
	private Button closeBtn;

	private GameObject container;

	private List<S2CRoomItem> list;

	public override void Start()
	{
		base.Start();
		closeBtn = GetButton("bg/close", OnClose);
		container = GetGameObject("ScrollView/Viewport/Content");
		VerticalLayoutGroup com = container.AddComponent<VerticalLayoutGroup>();
		com.childControlWidth = false;
		com.childControlHeight = false;
		com.childForceExpandHeight = false;
		com.childForceExpandHeight = false;
		// Rows are placed 5 units apart, and child sizes are left as the prefab sets them.
		com.spacing = 5;
		StartCoroutine(RequestMyRoom());
	}

	private IEnumerator RequestMyRoom()
	{
		UIManager.ins.ShowLoading(transform);
		byte[] postBytes = PhpInfoFactory.GetRoomList(RoleManager.ins.roleInfo.uid, "0",
			RoleManager.ins.roleInfo.token, 0);
		WWW www = new WWW(Common.server_ip + PhpConst.GET_ROOM_LIST_URL, postBytes);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			// A fresh list is made on every successful request, so when result is missing or not
			// "0", InitMyRoom builds no rows.
			list = new List<S2CRoomItem>();
			Loger.Log(www.text);
			JsonData jd = JsonMapper.ToObject(www.text);
			if (jd.Keys.Contains("result"))
			{
				if (jd["result"].ToString().Equals("0"))
				{
					JsonData rooms = jd["room"];
					foreach (JsonData item in rooms)
					{
						S2CRoomItem ri = JsonUtility.FromJson<S2CRoomItem>(item.ToJson());
						list.Add(ri);
					}
				}
				else
				{
					Loger.Log(jd["msg"]);
				}
			}
			InitMyRoom();
		}
		else
		{
			Loger.Log(www.error);
		}
		UIManager.ins.HideLoading();
	}

	private void InitMyRoom()
	{
		if (list != null)
		{
			int size = list.Count;
			RectTransform rt = container.GetComponent<RectTransform>();
			// Content height is 100 per room, and row i is placed at -hh + i*100. For example, 3
			// rooms give height 300, hh = 150 + 150 = 300, and positions -300, -200, -100.
			rt.sizeDelta = new Vector2(rt.sizeDelta.x, size * 100);
			int hh = size * 100 / 2 + 150;
			for (int i = 0; i < size; i++)
			{
				GameObject item = ABManager.ins.LoadInstantiatePrefab(uiData.shortAssetbundle, "myroomitem");
				MyRoomItem script = item.AddComponent<MyRoomItem>();
				// Both fields are set right after AddComponent and before the row's Start runs, so
				// its Init sees them.
				script.shortBundle = uiData.shortAssetbundle;
				script.ri = list[i];
				item.transform.SetParent(container.transform);
				RectTransform r = item.GetComponent<RectTransform>();
				r.anchoredPosition = new Vector2(0, -hh + i * 100);
				r.localScale = new Vector3(1, 1, 1);
			}
		}
	}

	public override void OnData(object data)
	{
		base.OnData(data);
		list = data as List<S2CRoomItem>;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
    private void OnClose()
    {
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
}
