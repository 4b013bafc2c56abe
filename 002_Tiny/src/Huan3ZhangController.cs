/*
 * Runs the exchange-three-tiles step for the local player. SuggestHuan3ZhangCards must be called
 * before clicks or the OK button are handled, because it fills handCardsObjectList from the card
 * manager and creates cardObjectsList. Update then lets the player pick tiles through ray hits on
 * Seat_1 objects, keeping at most three tiles of one suit. OnBtnOkClicked sends exactly three
 * values through RoomController.mySelf. The static methods switch the per-seat markers under
 * maJiangPos on and off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 换三张操作脚本（持有引用, 管理换三张中所有状态）
/// </summary>
public class Huan3ZhangController : MonoBehaviour
{

    private Camera mOrthCam;//换三张界面要换到的相机视野
    /// <summary>
    /// Picked tiles in the order they were picked, always of one suit.
    /// </summary>
    private List<Card> cardObjectsList;//最多到3
    public static Huan3ZhangController instance;//其他脚本交互的静态对象
    private List<GameObject> handCardsObjectList;//获取所有牌对象
    private GameObject ui;
    private Button btnOk;

    void Awake()
    {
        instance = this;//获取Huan3ZhangController实例
    }

	// Use this for initialization
	void Start () {
		mOrthCam = GameObject.Find("Orth/Camera_Orth").GetComponent<Camera>();
		
	    // The panel is found under the room canvas and switched on; Start then expects
	    // Image_BG/Button_OK inside it.
	    if (ui == null)
	    {
		    ui = RoomGameController.instance.canvas.transform.Find("Huan3ZhangPanel").gameObject;
		    ui.SetActive(true);
	    }

	    btnOk = ui.transform.Find("Image_BG/Button_OK").GetComponent<Button>();
	    btnOk.onClick.AddListener(OnBtnOkClicked);
	    
	}
	
	// Update is called once per frame
	void Update () {
      

        // Picking stays off unless the room config exists and enables the exchange.
        if (RoomController.roomConfig == null || !RoomController.roomConfig.IsHuang3Zhang)
            return;

        // 如果用户点击了鼠标左键
        if (Input.GetMouseButtonDown(0)) {

		// The ray starts from the camera found in Start, so only colliders that camera sees can be
		// picked.
		Ray ray = mOrthCam.ScreenPointToRay (Input.mousePosition);

			// 在调试模式下，绘制一条线
			Debug.DrawRay (ray.origin, ray.direction * 100, Color.red, 1);

			RaycastHit rayHitInfo;
								
			if (Physics.Raycast (ray, out rayHitInfo)) {
                GameObject go = rayHitInfo.collider.gameObject;

				if (go.tag == TagName.Seat_1) {
					Card card = go.GetComponent<Card>();
					//当前牌为选中状态
					if (card.isStandUp) {
						//恢复放下
						card.SitDownCard();
						//移除选中的牌
						cardObjectsList.Remove(card);
						//恢复全部的手牌为白色
						for(int i = 0; i < handCardsObjectList.Count; i++)
						{
							handCardsObjectList[i].GetComponent<Card>().SetColorWhite();
						}					
					}
					else//2.换牌默认的牌为放下的状态
					{
						//立起
						card.StandUpCard();
						card.SetColorWhite();
						// Picking a tile of a different suit from the last pick lowers and drops
						// every earlier pick and clears the darkening, so a selection never mixes
						// suits (suit is cardValue / 16).
						if(cardObjectsList.Count > 0)
						{
							//换类型 换成下一张牌
							if(card.cardValue / 16 != cardObjectsList[cardObjectsList.Count - 1].cardValue / 16)
							{
								//恢复放下
								for(int i = 0; i < cardObjectsList.Count; i++)
								{
									cardObjectsList[i].SitDownCard();
								}
								
								//清空之前数据
								cardObjectsList.Clear();
								
								//恢复全部的手牌为白色
								for(int i = 0; i < handCardsObjectList.Count; i++)
								{
									handCardsObjectList[i].GetComponent<Card>().SetColorWhite();
								}
							}
						}
						
						
						//添加选中的对象 card 加进来
						cardObjectsList.Add(card);
						//选中数据大于3
						while(cardObjectsList.Count > 3)
						{
							//放下
							if(cardObjectsList[0].isStandUp)
                            {
                                // The oldest pick is lowered and dropped until three remain, so a
                                // fourth pick of the same suit replaces the first.
                                cardObjectsList[0].SitDownCard();
                            }
                          
							//移除最早选中的牌
							cardObjectsList.RemoveAt(0);
							
						}
						
						// Once three tiles are up, the other lowered tiles of that suit are
						// darkened.
						if(cardObjectsList.Count > 2)
						{
							for(int i = 0; i < handCardsObjectList.Count; i++)
							{
								//类型一样
								if( card.cardValue / 16 == handCardsObjectList[i].GetComponent<Card>().cardValue / 16 )
								{
									if(!handCardsObjectList[i].GetComponent<Card>().isStandUp)
                                    {
                                        handCardsObjectList[i].GetComponent<Card>().SetColorDark();
                                    }
                                   
                                }
							}
						}
						
						
						
					}
					

				}
				
				
				
			}
			
			
			
		}
		
	}
	
	/// <summary>
	/// 建议换牌
	/// </summary>
	public void SuggestHuan3ZhangCards()
	{
		// Counts hand tiles per suit by value: below 32 is wan, below 48 is tong, and the rest is
		// tiao.
		int numWan = 0;
		int numTong = 0;
		int numTiao = 0;		
		handCardsObjectList = RoomController.mySelf.cardManager.handCardsObjectList;
		if(cardObjectsList == null)
			cardObjectsList = new List<Card>();
		else
			cardObjectsList.Clear();

		for (int i = 0; i < handCardsObjectList.Count; i++) {
			if (handCardsObjectList [i].GetComponent<Card> ().cardValue < 32) {
				numWan++;
			} else if (handCardsObjectList [i].GetComponent <Card> ().cardValue < 48) {
				numTong++;
			} else {
				numTiao++;
			}
		}
		
		// startType ends as the smallest suit count of at least three, starting from 14; on a tie
		// the suit checked first is kept.
		int startType = 14;
		if(startType >numTiao && numTiao > 2)
		{
			startType = numTiao;
		}
		if(startType >numTong && numTong > 2)
        {
            startType = numTong;
        }
        if(startType >numWan && numWan > 2)
        {
            startType = numWan;
        }
        
        Debug.Log("wan :"+ numWan +"  tong:" + numTong + "  tiao:" + numTiao);
        
        int startValue = 16;//16:万 32：筒 48：条
		
		// The suit is found by matching startType back to a count, wan first. With wan 3, tong 5
		// and tiao 3, startType comes from tiao, but startValue becomes 16. When no count matches,
		// 48 is used.
		if(startType == numWan)
        {
            startValue = 16;
        }
        else if(startType == numTong)
        {
            startValue = 32;
        }
        else
        {
            startValue = 48;
        }
        
        int selectCount = 0;

        for (int i = 0; i < handCardsObjectList.Count; i++) {
            var pai = handCardsObjectList [i].GetComponent <Card> ();
			// Tiles from base + 1 to base + 9 are taken in hand order: the first three stand up
			// and are selected, and later ones are darkened.
			if (pai.cardValue > startValue && pai.cardValue < startValue + 10) {
				if (selectCount > 2) {
					pai.SetColorDark ();
				} else {
					pai.StandUpCard ();
					cardObjectsList.Add (pai);
				}
				selectCount++;
			}
		}
  	}

    /// <summary>
    /// 点击完成按钮的回调
    /// </summary>
    public void OnBtnOkClicked()
    {
        //已选择换牌数据
        if (cardObjectsList.Count == 3)
        {
            // Nothing is sent unless exactly three tiles are picked. After sending, the list is
            // cleared, but the tiles are not lowered here.
            List<int> dataList = new List<int>();
            for (int i = 0; i < cardObjectsList.Count; i++)
            {
                dataList.Add(cardObjectsList[i].cardValue);//换牌的数据
            }
            //发送换牌请求
            RoomController.mySelf.RequestHuan3Zhang(dataList);

            //清空之前数据
            cardObjectsList.Clear();
        }
    }
	
	// 换3张响应
	public void OnChangeCardSuccess(List<int> data)
	{

	}


	//换3张之后数据(每家四张牌) 左右对换  虚拟化一个牌在牌池
	public static void ShowHuan3ZhangCardsOnTable (SeatType seat)
	{
		// Each seat switches on its own marker under Huan3ZhangPos; any other seat value does
		// nothing.
		if (seat == SeatType.Seat_1) {
			
			
			RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos/Huan3ZhangPosSeat_1").gameObject.SetActive(true);
			
		} else	if (seat == SeatType.Seat_2) {
			RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos/Huan3ZhangPosSeat_2").gameObject.SetActive(true);
		}else	if (seat == SeatType.Seat_3) {
			RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos/Huan3ZhangPosSeat_3").gameObject.SetActive(true);
		}else	if (seat == SeatType.Seat_4) {
			RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos/Huan3ZhangPosSeat_4").gameObject.SetActive(true);
		}
	}
	
	
	public static void HideHuan3ZhangCardsOnTable ()
	{	
		// 隐藏交换三张牌 
		RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos/Huan3ZhangPosSeat_1").gameObject.SetActive(false);
		RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos/Huan3ZhangPosSeat_2").gameObject.SetActive(false);
		RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos/Huan3ZhangPosSeat_3").gameObject.SetActive(false);
		RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos/Huan3ZhangPosSeat_4").gameObject.SetActive(false);	
		
		//再把UI转回原位
		RoomGameController.instance.maJiangPos.Find("Huan3ZhangPos").localRotation = Quaternion.identity;

	}
	
}
