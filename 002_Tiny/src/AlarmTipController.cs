/*
 * Shows a one-line scrolling tip whenever the REFRESH_ALARM_TIP event fires. PlayAnItem sets the
 * text, shows it with its background, and has iTween slide it 800 units left over 8 seconds after
 * a 1 second delay. When the slide finishes, HideText hides the text, and it hides the background
 * only when isRoom is true.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using System.Runtime;

public class AlarmTipController : MonoBehaviour
{
	public Text text;
	public static AlarmTipController instance;
	public Animator animator;
	GameObject image_bg;
    private static string iTweenLabel = "AlarmTipController";
    /// <summary>
    /// room里，true。 大厅里，false。
    /// </summary>
    [HideInInspector]
    public bool isRoom = false;
	void Awake()
	{
		// The most recently awakened instance replaces any earlier one as the static reference.
		instance=this;
    }

    void Start()
	{
		text =transform.Find("Image_Mask/Text").GetComponent<Text>();
		image_bg = transform.Find("Image_Bg").gameObject;
        EC.AddListener(EventList.REFRESH_ALARM_TIP, PlayAnItem);
    }

    void OnDisable()
    {
        EC.RemoveListener(EventList.REFRESH_ALARM_TIP);
    }

	/// <summary>
	/// 提示跑马灯。
	/// </summary>
	/// <param name="o">O.</param>
	public void PlayAnItem(object o)
	{
        string dec = o as string;
        if(dec.Length > 0)
        {
            text.text = dec;
            text.gameObject.SetActive(true);//设置显示文本
			image_bg.SetActive (true);
			// Removing a running tween lets a new tip restart cleanly rather than two moves
			// fighting over the text.
			iTween it = text.GetComponent<iTween> ();
			if (it != null){
				Destroy (it);
			}
			RectTransform rtt = text.GetComponent<RectTransform>();
			rtt.anchoredPosition3D = new Vector3 (0, -4, 0);
            iTween.MoveTo (text.gameObject, iTween.Hash("name",iTweenLabel,"position",text.GetComponent<RectTransform>().position + new Vector3(-800f,-4,0), "time", 8f,"delay",1f, "oncomplete", "HideText", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));
        }
	}

	public void OnDestroy()
	{
	}

    public void HideText()
    {
        if (text != null)
        {
            text.gameObject.SetActive(false);
        }

		// In the lobby (isRoom false) the background stays visible after the text hides.
		if (isRoom) {
			
			image_bg.SetActive (false);
		}
    }
}
