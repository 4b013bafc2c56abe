/*
 * A panel for choosing one suit (wan, tong or tiao) to drop. InitBtns looks up the three buttons
 * and three seat tip images by scene path, and repeat calls do nothing. ShowDingQuePanel clears
 * the button highlights and shows the seat tips. After 1.8 s, ShowSuggestDingQue counts the local
 * hand by suit and lights the button of the suit held least. A click sends the choice through
 * RoomController.mySelf and hides the buttons. HideImageSeat hides the tip of each other seat once
 * it has chosen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DingQuePanel : MonoBehaviour
{
    Transform[] btns;
    GameObject btnNode;

    GameObject[] xuanPaiObjects;
    // Use this for initialization
    void Start()
    {
        InitBtns();
    }

    private void InitBtns()
    {
        // Start, ShowDingQuePanel and RequestXuanQue all call this, so the guard keeps the click
        // listeners from being added more than once.
        if (btns != null) return;

        btns = new Transform[3];
        btns[0] = transform.Find("Btns/Button_Wan");
        btns[0].GetComponent<Button>().onClick.AddListener(OnBtnWanClicked);
        btns[1] = transform.Find("Btns/Button_Tong");
        btns[1].GetComponent<Button>().onClick.AddListener(OnBtnTongClicked);
        btns[2] = transform.Find("Btns/Button_Tiao");
        btns[2].GetComponent<Button>().onClick.AddListener(OnBtnTiaoClicked);
        btnNode = transform.Find("Btns").gameObject;


        if (xuanPaiObjects == null)
        {
            xuanPaiObjects = new GameObject[3];
            xuanPaiObjects[0] = transform.Find("OtherTips/Image_Seat_2").gameObject;
            xuanPaiObjects[1] = transform.Find("OtherTips/Image_Seat_3").gameObject;
            xuanPaiObjects[2] = transform.Find("OtherTips/Image_Seat_4").gameObject;
        }
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void ShowDingQuePanel()
    {
        InitBtns();
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].Find("Light").gameObject.SetActive(false);
        }
        // The call is made by method name, so renaming ShowSuggestDingQue breaks this delayed call
        // without a compile error.
        Invoke("ShowSuggestDingQue", 1.8f);

        for (int i = 0; i < xuanPaiObjects.Length; i++)
        {
            xuanPaiObjects[i].gameObject.SetActive(true);
        }
        btnNode.SetActive(true);
    }

    public void HideQingQuePanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 隐藏按钮
    /// </summary>
    public void HideBottomView()
    {
        btnNode.SetActive(false);
    }

    public void ShowBottonView()
    {
        btnNode.SetActive(true);
    }

    /// <summary>
    /// 计算定缺花色
    /// </summary>
    /// <returns></returns>
    public DingQueType CaculatorDingQueCards()
    {
        DingQueType queType = DingQueType.kDingQueTypeInvalid;

        //筒，条，万
        List<GameObject> cards = RoomController.mySelf.cardManager.handCardsObjectList;

        int wan_count = 0;
        int tong_count = 0;
        int tiao_count = 0;
        for (int i = 0; i < cards.Count; i++)
        {
            // Cards are grouped by value range: below 0x20 is wan, 0x20 to 0x2F is tong and
            // anything higher is tiao. For example, 0x22 counts as tong and 0x35 as tiao.
            if (cards[i].GetComponent<Card>().cardValue < 0x20)
            {
                wan_count++;
            }
            else if (cards[i].GetComponent<Card>().cardValue < 0x30)
            {
                tong_count++;
            }
            else
            {
                tiao_count++;
            }
        }

        // The suit with the fewest cards is picked, and ties go to wan first, then tong. Counts of
        // 4/4/5 give wan, 5/3/3 give tong, and an empty hand gives wan.
        if (wan_count <= tong_count && wan_count <= tiao_count)
        {
            queType = DingQueType.kDingQueWan;
        }
        else
        {
            if (tong_count <= wan_count && tong_count <= tiao_count)
            {
                queType = DingQueType.kDingQueTong;
            }
            else
            {
                queType = DingQueType.kDingQueTiao;
            }
        }

        Debug.Log("CaculatorDingQueCards ........." + wan_count + "..." + tong_count + "...." + tiao_count);

        return queType;
    }

    public void ShowSuggestDingQue()
    {
        DingQueType queType = CaculatorDingQueCards();
        // The method above never returns the invalid type, so one of the three branches always
        // replaces this default.
        Transform btn = btns[0];
        if (queType == DingQueType.kDingQueWan)
            btn = btns[0];
        else if (queType == DingQueType.kDingQueTong)
            btn = btns[1];
        else if (queType == DingQueType.kDingQueTiao)
            btn = btns[2];

        if (btn != null)
        {
            btn.Find("Light").gameObject.SetActive(true);
        }
    }

    public void OnBtnWanClicked()
    {
        RequestXuanQue((int)DingQueType.kDingQueWan);
    }

    public void OnBtnTongClicked()
    {
        RequestXuanQue((int)DingQueType.kDingQueTong);
    }

    public void OnBtnTiaoClicked()
    {
        RequestXuanQue((int)DingQueType.kDingQueTiao);
    }


    public void HideImageSeat(SeatType seat)
    {
        int index = (int)seat;
        // Seat index 0 has no tip image and is skipped. Index 1 maps to Image_Seat_2, so an index
        // above 3 would go past the array.
        if (index > 0 && xuanPaiObjects != null)
        {
            xuanPaiObjects[index - 1].SetActive(false);
        }
    }

    /// <summary>
    /// 确定定缺类型
    /// </summary>
    /// <param name="queType"></param>
    public void RequestXuanQue(int queType)
    {
        // The request goes out first. Then the highlights and buttons are cleared, so the panel
        // cannot be clicked again.
        RoomController.mySelf.RequestXuanQue(queType);

        InitBtns();

        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].Find("Light").gameObject.SetActive(false);
        }
        btnNode.SetActive(false);
    }
}
