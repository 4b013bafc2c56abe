/*
 * Replays a recorded game from PlaybackManager data. Start builds the table from the recorded
 * config, seats the players with their starting hands and turns the other three hands face up. It
 * then shows the playback UI and removes OutCards so the viewer cannot play tiles. Update feeds
 * one recorded server message per speed seconds into SocketMgr.room.ExecuteMessage, as if it had
 * come in live. RePlay resets the table and the step counter and runs Start again.
 */
using UnityEngine;
using protobean;
using System;

/// <summary>
///  牌谱回放
/// </summary>
public class PlaybackBehaviour : MonoBehaviour
{
    /// <summary>
    /// Index of the last step run; -1 makes the first tick run step 0.
    /// </summary>
    int index = -1;
    /// <summary>
    /// Seconds gathered toward the next step; the remainder carries over after a step runs.
    /// </summary>
    float deltaTime = 0;
    public bool pause = false;
    /// <summary>
    /// 回放速度
    /// </summary>
    public float speed = 1f;
    // Use this for initialization
    void Start()
    {
        InitRoomConfig();
        InitUserInfo();
        ShowOtherUserHandCard();

        RoomPanelUIManager.instance.ShowPlayBackUI();
        OutCards oc = gameObject.GetComponent<OutCards>();
        if(oc != null)
        {
            // OutCards is removed so mouse input cannot act on the replayed hand.
            Destroy(oc);
        }
    }

    void InitRoomConfig()
    {
        ProStcEnterTableSuccess info = new ProStcEnterTableSuccess();
        // The recorded config goes in as JSON in TableOther, as the normal enter-table message
        // carries it.
        info.TableOther = JsonUtility.ToJson(PlaybackManager.Ins.playbackData.list.Config);
        info.TableId = PlaybackManager.Ins.playbackData.list.Config.Rid;

        for(int i = 0;i < PlaybackManager.Ins.playbackData.list.Users.Count;i++)
        {
            // The viewer's own seat is used if the viewer is among the recorded users; otherwise
            // SeatId keeps its default.
            if(PlaybackManager.Ins.playbackData.list.Users[i].Uid == RoleManager.ins.roleInfo.uid)
            {
                info.SeatId = PlaybackManager.Ins.playbackData.list.Users[i].SeatId;
            }
        }

        info.DealSeatId = PlaybackManager.Ins.playbackData.list.DealSeatId;
        info.CardCount = 28 * 2;

        info.CurrentGameCount = PlaybackManager.Ins.currrentIndex;//牌谱数据 第几局数据
        RoomGameController.instance.roomController.InitRoomInfo(info);
    }

    /// <summary>
    /// 显示其他三人的手牌
    /// </summary>
    private void ShowOtherUserHandCard()
    {
        for (int i = 1; i < 4; i++)//i=0 明牌
        {
            Transform t = RoomGameController.instance.handCardTransformSeats[i];
            // Tilts seats 1 to 3 by −90° about x to show their tiles; RePlay turns them back by
            // +90°.
            t.Rotate(Vector3.right, -90f);
        }
    }

    void InitUserInfo()
    {
        ProStcEnterTableSuccess info = new ProStcEnterTableSuccess();
        for (int i = 0; i < PlaybackManager.Ins.playbackData.list.Users.Count; i++)
        {
            ProTablePlayerInfo playerInfo = new ProTablePlayerInfo();
            playerInfo.PicUrl = PlaybackManager.Ins.playbackData.list.Users[i].Icon;
            playerInfo.SeatId = PlaybackManager.Ins.playbackData.list.Users[i].SeatId;
            playerInfo.Uid= PlaybackManager.Ins.playbackData.list.Users[i].Uid;
            playerInfo.Name = PlaybackManager.Ins.playbackData.list.Users[i].Name;
            playerInfo.Sex = PlaybackManager.Ins.playbackData.list.Users[i].Sex;

            // Starting hand = dealt tiles minus exchanged-out tiles plus exchanged-in tiles; each
            // Remove drops one matching tile. Example: [1,1,2], out [1], in [5] gives [1,2,5].
            playerInfo.CardHands.AddRange(PlaybackManager.Ins.playbackData.list.Users[i].HandCards);
            for(int j = 0;j < PlaybackManager.Ins.playbackData.list.Users[i].CardChangeOut.Count;j++)
            {
                playerInfo.CardHands.Remove(PlaybackManager.Ins.playbackData.list.Users[i].CardChangeOut[j]);
            }
            
            playerInfo.CardHands.AddRange(PlaybackManager.Ins.playbackData.list.Users[i].CardChangeIn);
            playerInfo.CardsCount = playerInfo.CardHands.Count;
            playerInfo.CheckType = PlaybackManager.Ins.playbackData.list.Users[i].CheckCard;
            
            playerInfo.PlayerState = (int)PlayerState.GameReady;
            info.Users.Add(playerInfo);
        }

        RoomGameController.instance.roomController.InitRoomPlayerGameData(info);
        RoomPanelUIManager.instance.HideWeChatInviteBtn();
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, time stops gathering, so no step runs until it resumes.
        if (!pause)
        {
            deltaTime += Time.deltaTime;
        }
        // At most one step runs per frame. Example: speed 1 and 1.3 s gathered runs one step and
        // keeps 0.3 s.
        if (deltaTime > speed)
        {
            deltaTime -= speed;
            index++;
            if (index > -1 && index < PlaybackManager.Ins.playbackData.list.Steps.Count)
            {
                SocketMgr.room.ExecuteMessage((short)PlaybackManager.Ins.playbackData.list.Steps[index].MsgID, Convert.FromBase64String(PlaybackManager.Ins.playbackData.list.Steps[index].MsgData));
            }
            else
            {
                // Past the last step, index keeps rising and each tick sets the time scale back to
                // 1.
                Time.timeScale = 1;              
            }            
        }
    }

    public void RePlay()
    {
        // The table is cleared, the other hands turned back and index set to -1 before Start runs
        // again, so the next tick runs step 0 and the hands are turned face up once.
        RoomGameController.instance.roomController.ResetGameTable();
        for (int i = 1; i < 4; i++)
        {
            RoomGameController.instance.handCardTransformSeats[i].Rotate(Vector3.right, 90f);
        }
        index = -1;
        Start();
    }
}
