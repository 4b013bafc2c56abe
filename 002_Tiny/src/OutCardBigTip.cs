/*
 * Shows a large copy of a discarded tile at the mount for the seat that played it, and places a
 * marker effect above a given transform. card and diamonds are static, so all instances share one
 * tile and one marker. The marker is loaded once and built again after OnGameOver destroys it.
 */
using UnityEngine;
/// <summary>
/// 出牌时的大图提示，以及标记出牌位置的“钻石”特效
/// </summary>
public class OutCardBigTip : MonoBehaviour {

	// 各座位提示牌挂点的名字
	public static string[] cardTransNameForSeat = new string[]{

		"OutCardTipPosSeat_1",
		"OutCardTipPosSeat_2",
		"OutCardTipPosSeat_3",
		"OutCardTipPosSeat_4"

	};

	/// <summary>
	/// instance （特效）
	/// </summary>
	public static OutCardBigTip instance;
	public static GameObject card;//提示的牌
	public static GameObject diamonds;//“钻石”特效

	void Awake(){

		instance = this;
	}
	void Start(){
		InitDiamonds ();
	}

	private void InitDiamonds(){
		
		if (null == diamonds) {
            // Kept hidden until ShowOutCardDiamonds moves it into place.
            diamonds = Instantiate(Resources.Load("Effects/Prefabs/eff_biaoji_001", typeof(GameObject))) as GameObject;
			diamonds.SetActive(false);
		}
	}

	/// <summary>
	/// 创建提示的牌
	/// </summary>
	/// <param name="cardValue">Card value.</param>
	/// <param name="seat">Seat.</param>
	public void CreateOutBigTipCard(int cardValue,SeatType seat){
		//当牌不是为null
		if (null != card) {
			//销毁对象
			Destroy (card);
		}
		//重新创建对象，
		card = Instantiate (Resources.Load (string.Format ("Prefabs/Room/MaJiang/mj_0x{0:X2}", cardValue), typeof(GameObject)), transform.Find(cardTransNameForSeat[(int)seat]) ) as GameObject ;
		
		// The prefab name is the tile value as two hex digits, so 17 loads mj_0x11, and the seat's
		// enum value indexes cardTransNameForSeat, so it must be 0 to 3. The tile is reset to its
		// mount's origin and put on the Orth layer.
		card.transform.localPosition = Vector3.zero;
		card.transform.localRotation = Quaternion.identity;
		card.layer = LayerMask.NameToLayer ("Orth");
	}
	
	//游戏结束销毁牌对象和特效
	public void OnGameOver(){
		if (null != card) {
			Destroy (card);
			card = null;
		}
		
		if (null != diamonds) {
			Destroy (diamonds);
			diamonds = null;
		}
	}

	/// <summary>
	/// 在指定位置上方显示“钻石”特效
	/// </summary>
	/// <param name="trans">Trans.</param>
	public void ShowOutCardDiamonds(Transform trans){
		InitDiamonds ();

		// The marker sits 2 units above the target.
		diamonds.transform.position = trans.position + new Vector3 (0,2,0);
		diamonds.SetActive (true);
    }


    /// <summary>
    /// 隐藏特效并销毁提示的牌
    /// </summary>
    public void HideOutCardDiamonds(){
		if (null != diamonds) {
			diamonds.SetActive (false);
		}
		if (null != card) {
			Destroy (card);
		}
    }
}
