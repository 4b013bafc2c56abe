/*
 * Builds a dimming mask image in Awake and places it as the first child so it renders behind the
 * view's other children. Clicks on the mask reach RunClick only after SetClickFlag(true).
 * isShowMask and isTransparent are read only in Awake, so SetState changes nothing for a mask that
 * already exists; setShowMask parents it later.
 */
using UnityEngine;
using UnityEngine.UI;

public class HMask : MonoBehaviour {
    public bool isShowMask = true;
    public bool isTransparent = false;
	void Awake()
	{
		mask = new GameObject();
		mask.name = "mask";
		CanvasGroup canvasGroup = mask.AddComponent<CanvasGroup>();
		// 忽略父物体
		canvasGroup.ignoreParentGroups = true;
		// Adding Image also gives the new object the RectTransform read on the next line.
		maskImg = mask.AddComponent<Image>();
        RectTransform rect =  mask.GetComponent<RectTransform>();
        // Oversized so the mask still covers the screen around an offset view. For example, a
        // 1920x1080 screen gives 2496x1404.
        rect.sizeDelta = new Vector2(Screen.width*1.3f, Screen.height*1.3f);
		// 避免遮罩框太亮了
		maskImg.color = new Color32(0, 0, 0, 180);
		maskColor = maskImg.color;
		if (this.gameObject != null)
		{
			if (isShowMask)
			{
				mask.transform.SetParent(gameObject.transform);
				mask.transform.SetAsFirstSibling();
				mask.transform.localPosition = new Vector3(0, 0f, 0);
				mask.SetActive(true);
				if (isTransparent)
				{
					maskImg.color = new Color(maskColor.r, maskColor.g, maskColor.b, 0); 
				}
			}
		}
        // Every click on the mask goes through CloseView, which checks _canClick.
        EventTriggerListener.Get(mask, "", 0f, true).onClick = CloseView;
    }

    private bool _canClick = false;
	private GameObject mask;
	private Image maskImg;
	private Color maskColor;

	public delegate void MaskClick(GameObject ob);
	public MaskClick RunClick;
	private void CloseView(GameObject ob=null)
	{
		if (_canClick)
		{
			if (RunClick != null)
			{
                // Passes the mask object itself, not the ob argument.
                RunClick(mask);
            }
		}
	}
	public void SetClickFlag(bool canClick) {
		this._canClick = canClick;
	}
	/// <summary>
	/// Resets the color to black with the given alpha, which overrides the transparent setting.
	/// </summary>
	public void SetMaskColor(byte color){
		maskImg.color = new Color32(0, 0, 0, color);
	}
	public void SetState(bool isShowMask, bool isTransparent = false)
	{
		this.isShowMask = isShowMask;
		this.isTransparent = isTransparent;
	}

	public GameObject GetMaskOb()
	{
		return mask;
	}

	// 显示遮罩
	public void setShowMask(bool show)
	{
		if (this.gameObject != null)
		{
			if (show)
			{
				if(mask.transform.parent == null)
				{
					mask.transform.SetParent(gameObject.transform);
					mask.transform.SetAsFirstSibling();
					mask.transform.localPosition = new Vector3(0, 0, 0);
					mask.SetActive(true);
				}
				else
				{
					mask.SetActive(true);
				}
			}
			else
			{
				// A mask that was never parented is left as it is.
				if (mask.transform.parent != null)
				{
					mask.SetActive(false);
				}
			}
		}
	}
}
