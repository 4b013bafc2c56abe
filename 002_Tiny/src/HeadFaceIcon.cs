/*
 * Shows a face icon or a text bubble above a player for three seconds, then hides both. Start
 * finds the icon, the bubble background and its text, then hides them through Clear. SetText and
 * SetIcon show their content and schedule Clear again. SetIcon also plays a voice clip picked by
 * face number. While a face shows, Update counts frames and MoveIcon flips the icon between two
 * heights so it bobs.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadFaceIcon : BaseView
{

    Image icon;
    GameObject bg;
    Text text;
    bool isShowing = false;
    int count;
    public int sex = 2;
    bool isUp = false;
    /// <summary>
    /// Start
    /// </summary>
    public override void Start()
    {
        icon = GetImage("icon");
        text = GetText("chat/Text");
        bg = GetGameObject("chat", "");
        Clear();
    }

	void Update(){
		if (isShowing) {
			count ++;
			// This runs every 20 frames, so the speed depends on frame rate. Clear leaves the icon
			// at -43 with isUp false, so the first flip keeps it at -43 and the first visible jump
			// comes at frame 40.
			if (count % 20 == 0) {
				MoveIcon ();
			}
		}
	}
	 
	void MoveIcon()
	{
		if (isUp)
        {
			icon.rectTransform.anchoredPosition = new Vector2(0f,-22f);
            isUp = false;
		}else
        {
            isUp = true;
			icon.rectTransform.anchoredPosition = new Vector2(0f,-43f);
        }
	}

    public void SetText(string value)
    {
        bg.SetActive(true);
        text.text = value;
        // Each call drops the earlier Clear, so a newer bubble shows its own 3 seconds.
        CancelInvoke("Clear");
        Invoke("Clear", 3);
    }

    public void SetIcon(int value)
    {
        ABManager.ins.SetModuleIcon(icon, UIConst.ROOM_MENT_RES_URL + ".assetbundle", "faceicon" + value.ToString());
        icon.gameObject.SetActive(true);
        // Text and face share this one timer, so either call restarts the hide for both.
        CancelInvoke("Clear");
        Invoke("Clear", 3);
		isShowing = true;
        //音乐
        if (value == 1)
        {
            // The clip name is the sex value followed by the name: the default sex 2 with face 1
            // gives "2voicesmile1". Faces other than 1, 2, 3, 7, 10 and 18 play no sound.
            AudioManager.ins.PlayCommon(sex + "voicesmile1");
        }
        if (value == 3)
        {
            AudioManager.ins.PlayCommon(sex + "voicesmile2");
        }
        if (value == 2)
        {
            AudioManager.ins.PlayCommon(sex + "voicecry");
        }
        if (value == 7)
        {
            AudioManager.ins.PlayCommon(sex + "voiceangry");
        }
        if (value == 10)
        {
            AudioManager.ins.PlayCommon(sex + "voicebag");
        }
        if (value == 18)
        {
            AudioManager.ins.PlayCommon(sex + "voicehi");
        }
    }

    void Clear()
    {
        icon.gameObject.SetActive(false);
        bg.SetActive(false);
		isShowing = false;
		isUp = false;
		icon.rectTransform.anchoredPosition = new Vector2(0f,-43f);
		count = 0;
    }
    /// <summary>
    /// OnDestroy
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
