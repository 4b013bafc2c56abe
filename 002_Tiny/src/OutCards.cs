/*
 * Handles mouse input on the local player's own tiles while a hand is being played. A press
 * raycasts through the orthographic camera, and a hit on a Seat_1 tile arms a drag. Once the
 * cursor moves far enough, a floating copy of that tile follows the pointer. On release, a long
 * drag discards the pressed tile, while a short one acts as a click that raises, lowers or
 * discards (a second click) the tile. The raycast result in hit and the raised tile in standUpCard
 * carry state from the press to the release and from one click to the next.
 */
using protobean;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 玩家检测按下 弹起胡牌
/// </summary>
public class OutCards : MonoBehaviour
{
    //如果鼠标按下  抬起前移动物体
    private bool mIsMouseLeftButtonDown = false;
    /// <summary>
    /// Static handle to the latest instance; Awake overwrites it, so the last OutCards to wake
    /// wins.
    /// </summary>
    public static OutCards outcards;
    private Vector3 mMouseLeftButtonDownPos = Vector3.zero;
    private GameObject mMoveCard;
    private Quaternion mMoveCardQuaternion = Quaternion.Euler(-30, 0, 0);
    /// <summary>
    /// 座位1的出牌框摄像头
    /// </summary>
    public Camera mOrthCam;
    /// <summary>
    /// Time of the last press that armed a drag; it is only updated by presses on Seat_1 tiles, and
    /// a press within 0.4 s of it does not arm a drag.
    /// </summary>
    private float mMouseLeftButtonDownTime = 0;
    /// <summary>
    /// 座位1出牌节点重置位置
    /// </summary>
    public Transform Seat1TouchCardPos;

    /// <summary>
    /// Written by each press's raycast, then read every frame during the drag and again on release,
    /// so both act on the tile that was pressed.
    /// </summary>
    RaycastHit hit;

    /// <summary>
    /// 上一次点击起来的牌（胡牌）
    /// </summary>
    private Card standUpCard;

    private void Awake()
    {
        outcards = this;
        // Both lookups rely on the Orth/Camera_Orth hierarchy, and the touch anchor must be a
        // sibling of the camera under the same parent, or these lines throw.
        mOrthCam = GameObject.Find("Orth/Camera_Orth").GetComponent<Camera>();
        Seat1TouchCardPos = mOrthCam.transform.parent.Find("HandCardPosSeat1_Touch");
    }

    private void Start()
    {
    }
    public List<GameObject> handCardsObjectList = null;//手牌对象

    void Update()
    {
        // Input is ignored outside play or in the IsHuang3Zhang state, but is still handled while
        // no room config exists.
        if (null != RoomController.roomConfig && (!RoomController.roomConfig.IsPlaying || RoomController.roomConfig.IsHuang3Zhang))
        {//游戏中才可以操作
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            mMouseLeftButtonDownPos = Input.mousePosition;
            Ray ray = mOrthCam.ScreenPointToRay(mMouseLeftButtonDownPos);
            Debug.DrawRay(ray.origin, 100 * ray.direction, Color.red, 1);
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log(Mathf.Abs(Time.time - mMouseLeftButtonDownTime));
                // Example: an accepted press at t=5.0 and another at t=5.3 give 0.3 < 0.4, so the
                // second press does not drag, though its hit is still used by the click logic on
                // release.
                if (Mathf.Abs(Time.time - mMouseLeftButtonDownTime) < 0.4f)
                {
                    mIsMouseLeftButtonDown = false;
                }
                else
                if (hit.collider.gameObject.tag == TagName.Seat_1)
                {
                    mIsMouseLeftButtonDown = true;
                    mMouseLeftButtonDownTime = Time.time;
                }
            }
        }

        if (mIsMouseLeftButtonDown)
        {
            //move//是否移动到出牌框位置//任意拖动出牌
            Vector3 oPos = Input.mousePosition;
            // Drag threshold is 20 pixels; CreateMoveCard returns at once if a copy exists, so
            // only one copy is made per drag.
            if (Vector3.Distance(mMouseLeftButtonDownPos, oPos) > 20 && hit.collider.gameObject != null)
            {
                CreateMoveCard(hit.collider.gameObject.GetComponent<Card>().cardValue);
            }
            if (mMoveCard)
            {
                Vector3 newpos = mOrthCam.ScreenToWorldPoint(Input.mousePosition);

                // The depth is pinned to 12 so the copy stays at a fixed distance in the
                // orthographic view.
                mMoveCard.transform.position = new Vector3(newpos.x, newpos.y, 12);
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            mIsMouseLeftButtonDown = false;
            Vector3 mouseLeftButtonUpPos = Input.mousePosition;
            // A release more than 100 pixels from the press discards; for example, a 60-pixel drag
            // shows the copy but is handled as a click below.
            if (Vector3.Distance(mMouseLeftButtonDownPos, mouseLeftButtonUpPos) > 100)
            {//抬起牌
                Debug.Log("UpToOutCard Distance");
                if (hit.collider && hit.collider.gameObject != null && hit.collider.gameObject.tag == TagName.Seat_1)
                {//进抬手牌出牌
                    hit.collider.gameObject.GetComponent<Card>().DealOutCard();
                }
            }
            else
            {
                if (hit.collider && hit.collider.gameObject != null && hit.collider.gameObject.tag == TagName.Seat_1)
                {
                    Card standUpCardTemp = hit.collider.gameObject.GetComponent<Card>();
                    // A click on a different tile lowers the previous raised one; a click on the
                    // tile that is already raised discards it.
                    if (standUpCard != null && standUpCard != standUpCardTemp && standUpCard.isStandUp)
                    {//点击另外一张牌（将上一张抬起来的牌放下）
                        standUpCard.SitDownCard();
                        standUpCard.isStandUp = false;
                    }
                    else if (standUpCard != null && standUpCard == standUpCardTemp && standUpCard.isStandUp)
                    {//双击出牌
                        Debug.Log("UpToOutCard StandUp");
                        standUpCardTemp.DealOutCard();
                    }

                    standUpCard = standUpCardTemp;
                    // The clicked tile becomes the remembered one and is raised if it is not
                    // already up; the hu hint is shown only when its diamonds marker is active.
                    if (!standUpCard.isStandUp)
                    {//将牌抬起来
                        standUpCard.StandUpCard();

                        //有抬起牌 显示胡牌节点
                        if (null != standUpCard.diamonds && standUpCard.diamonds.activeSelf)
                        {
                            EC.dispatch(EventList.ROOM_SHOW_HU_PAI_TI_SHI, standUpCardTemp.cardValue);
                        }
                        else
                        {
                            EC.dispatch(EventList.ROOM_HIDE_HU_PAI_TI_SHI);
                        }
                    }

                }

                else if (standUpCard != null && standUpCard.isStandUp)
                {//将牌放下
                    standUpCard.SitDownCard();
                    standUpCard.isStandUp = false;
                    //隐藏胡牌节点
                    EC.dispatch(EventList.ROOM_HIDE_HU_PAI_TI_SHI);
                }
            }

            if (mMoveCard)
            {
                Destroy(mMoveCard);
            }
            // The press position is cleared so a stale position cannot feed the next distance
            // checks.
            mMouseLeftButtonDownPos = Vector3.zero;
        }
    }

    /// <summary>
    /// Loads the tile prefab by value as two uppercase hex digits (value 26 gives mj_0x1A), parents
    /// it at the Seat_1 touch anchor with zero local offset and rotation, and puts it on the Orth
    /// layer.
    /// </summary>
    private void CreateMoveCard(int cardValue)
    {
        if (null != mMoveCard)
        {
            return;
        }
        mMoveCard = Instantiate(Resources.Load(string.Format("Prefabs/Room/MaJiang/mj_0x{0:X2}", cardValue),
            typeof(GameObject)), Seat1TouchCardPos.transform) as GameObject;
        mMoveCard.transform.localPosition = Vector3.zero;
        mMoveCard.transform.localRotation = Quaternion.identity;
        mMoveCard.layer = LayerMask.NameToLayer("Orth");
    }

}
