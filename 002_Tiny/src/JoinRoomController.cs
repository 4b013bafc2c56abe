/*
 * Runs a six-digit room-number keypad. Digit presses append to roomNum, and RefreshNums copies the
 * digits into six text boxes. Clear and delete change the buffer and then refresh. The sixth digit
 * submits the number automatically through OnComfirm, which stores the room id on RoleManager and
 * starts the coroutine that fetches the server IP list.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class JoinRoomController : BaseView
{
	Button[] roomBtn = new Button[10];
	StringBuilder roomNum = new StringBuilder();
	Text[] numTexts = new Text[6];

	Button clearBtn, returnBtn;

	public override void Start()
	{
		for (int i = 0; i < 10; i++)
		{
			roomBtn [i] = GetButton ("Button" + i, null);
			EventTriggerListener.Get (roomBtn [i].gameObject).onClick = OnRoomBtnClick;
		}
		GetButton ("Buttonclose", Close);

		for (int i = 0; i < 6; i++)
		{
			numTexts [i] = transform.Find ("inputbg" + i + "/Text").GetComponent<Text> ();
		}

		clearBtn = GetButton ("Buttonclear", OnClear);
		returnBtn = GetButton ("Buttondel", OnBack);
	}

	void OnRoomBtnClick(GameObject source)
	{
		// Buttons are named "Button0" to "Button9", so removing the six-character prefix leaves
		// the digit, e.g. "Button7" gives "7".
		string index = source.name.Remove (0, 6);
		// Input is capped at six digits; further presses are ignored.
		if (roomNum.Length < 6)
		{
			roomNum.Append(index);
			RefreshNums ();
		}
	}

	void RefreshNums()
	{
		string str = roomNum.ToString ();
		char[] cs = str.ToCharArray ();
		for (int i = 0; i < cs.Length; i++)
		{
			numTexts [i].text = cs [i].ToString ();
		}

		// Reaching six digits submits at once; there is no separate confirm button.
		if (cs.Length > 5) {
			OnComfirm ();
		} else {
			// Blanking the unused boxes makes digits removed by delete or clear disappear.
			for (int i = cs.Length; i < 6; i++) {
				numTexts [i].text = "";
			}
		}
	}

	void Close()
	{
		OnDestroy ();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
	}

	void OnClear()
	{
		roomNum.Remove (0, roomNum.Length);
		RefreshNums ();
	}

	void OnComfirm()
	{
        if (roomNum.Length == 6)
        {
			// Leading zeros are dropped, e.g. "012345" gives 12345, while "000000" gives 0 and is
			// skipped below.
			int room_id = int.Parse(roomNum.ToString());
            Loger.Log("进入房间：" + room_id);
            if (room_id > 0)
            {
			
                if(RoleManager.ins.createRoominfo == null)
				{
                    // A holder is created when no create-room info exists yet, so rid can be set.
                    RoleManager.ins.createRoominfo = new S2CCreateRoom();
				}
                RoleManager.ins.createRoominfo.rid = room_id;
                StartCoroutine(CreateRoomDataLogic.ins.GetServerIpList(room_id));
            }
            
        }
	}

	void OnBack()
	{
		if(roomNum != null)
		{
			if(roomNum.Length > 0)
			{
				roomNum = roomNum.Remove(roomNum.Length - 1,1);
				RefreshNums ();
			}
		}
	}

	public override void OnDestroy()
    {
		base.OnDestroy ();
        if(uiData != null)
		{
			uiData.Reset ();
			uiData = null;
		}
	}
}
