using UnityEngine;

public class Card : MonoBehaviour {
    /// <summary>
    /// 是否需要旋转成竖牌（0°为横牌，90°为竖牌）
    /// 目前展示牌需要旋转，其他的麻将牌不需要旋转
    /// </summary>
    [HideInInspector]
    public bool isRotateExtraCard  = false;
    /// <summary>
    /// 扣牌
    /// </summary>
    [HideInInspector]
    public bool isCoverExtraCard = false;
    /// <summary>
    /// 是否定缺显示
    /// </summary>
    [HideInInspector]
    public bool isQueType = false;
    /// <summary>
    /// 是否变黑
    /// </summary>
    [HideInInspector]
    public bool isDark = false;

    /// <summary>
    /// 牌的值
    /// </summary>
    public int cardValue;
    public SeatType seatType;
    /// <summary>
    /// 牌的墩的id
    /// </summary>
    public int cardIndexInCardManager;
    CardManager cardManager;

    /// <summary>
    /// if is stand up, will be true
    /// </summary>
    [HideInInspector]
    public bool isStandUp;

    public GameObject diamonds;

    /// <summary>
    /// when click me stand up, if I am already stand up, nothing will be happened
    /// </summary>
    public void StandUpCard()
    {
        if (!isStandUp)
        {
            // z = 0.6 is the raised position and 0 is the resting one; the flag keeps repeated
            // calls from stacking.
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, 0.6f);
            isStandUp = true;
        }
    }

    public void SitDownCard()
    {
        if (isStandUp)
        {
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, 0f);
            isStandUp = false;
        }
    }

    public void DealOutCard()
    {
        // Hands this card to the CardManager as an ordinary discard; SetCardManager must run
        // first, or this throws.
        cardManager.RequestOutCard(this, false, false);
    }

    public void SetCardManager(CardManager cm)
    {
        cardManager = cm;
    }

    /// <summary>
    /// Sets the color of the card to fromed 表示牌已经碰过，牌的颜色变暗
    /// </summary>
    public void SetColorDark()
    {
        this.gameObject.GetComponent<MeshRenderer>().material.color = new Color(0.7f, 0.7f, 0.7f);
        isDark = true;
    }

    public void SetColorWhite()
    {
        this.gameObject.GetComponent<MeshRenderer>().material.color = new Color(255f/255f, 254f/255f, 250f/255f);
        isDark = false;
    }

    /// <summary>
    /// 显示钻石标记(玩家定缺的牌)
    /// </summary>
    public void ShowDiamond()
    {
        // The marker is created once and then reused by toggling it active.
        if(diamonds == null)
        {
            diamonds = Instantiate(Resources.Load("Effects/Prefabs/eff_biaoji_002", typeof(GameObject))) as GameObject;
            diamonds.transform.SetParent(this.transform);

            diamonds.name = "diamond";
            diamonds.transform.localPosition = Vector3.zero;
            diamonds.transform.localRotation = Quaternion.identity;
        }
        diamonds.SetActive(true);
    }

    public void HideDiamond()
    {
        if(diamonds != null)
            diamonds.SetActive(false);
    }

    void OnDestroy()
    {
        // The marker is a child of this card, so it is destroyed with the card as well.
        Destroy(diamonds);
        diamonds = null;
    }
}
