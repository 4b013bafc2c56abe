/*
 * Runs the vote on dissolving the table. InitInfo fills the seat slots from the room's players,
 * marks the player who asked, and starts a countdown shown on the accept button. OnPlayerResponse
 * marks each seat's answer and counts agreements and rejections, then closes the panel once a
 * threshold is reached. Accept and Reject send this player's answer tagged with the requester's
 * uid, then disable both buttons. When the countdown reaches zero, Update agrees on this player's
 * behalf if the buttons are still enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using protobean;

public class JieSanPanel : BaseView
{
    /// <summary>
    /// Set in InitInfo and sent as FireUid with every answer.
    /// </summary>
    private int requestPlayerUid;
    [HideInInspector]
    public bool isRemainDelete = false;
    private Text countdownText;
    /// <summary>
    /// countdownTime is the live float. countdownTimeInt holds the last whole second shown, so the
    /// label changes only when the floor changes.
    /// </summary>
    private float countdownTime = 180f;
    private int countdownTimeInt = 180;
    private bool startCountdown = false;

    private int agreeNum = 0;
    private int disagreeNum = 0;

    public override void Start()
    {
        Init();
    }

    /// <summary>
    /// Does nothing until InitInfo sets startCountdown.
    /// </summary>
    private void Update()
    {
        if (!startCountdown)
        {
            return;
        }
        countdownTime -= Time.deltaTime;
        // For example, when 120 drops to 119.98, the floor becomes 119 and the label reads "119s".
        if (countdownTimeInt != Mathf.FloorToInt(countdownTime))
        {
            countdownTimeInt = Mathf.FloorToInt(countdownTime);
            // Only the shown value is clamped at 0. countdownTime keeps falling below zero.
            if (countdownTimeInt < 0)
            {
                countdownTimeInt = 0;
            }
            if (countdownText != null)
            {
                countdownText.text = countdownTimeInt + "s";
            }
            // When time runs out, the panel votes to agree once, unless this player has already answered.
            if (countdownTimeInt < 1)
            {
                if (transform.Find("Image_BG/Button_Accept").GetComponent<Button>().interactable) OnBtnOkClicked();
            }
        }
    }

    /// <summary>
    /// Calls Init itself, because this may run before Start. Init returns early on a repeat call.
    /// </summary>
    public void InitInfo(int uid, int _remainTimer = 120)
    {
        Init();

        // Player index i maps to slot Item_Seat_i. Null players are skipped, and their slots are
        // left untouched.
        for (int i = 0; i < RoomGameController.instance.roomController.players.Length; i++)
        {
            Player player = RoomGameController.instance.roomController.players[i];
            if (player == null)
            {
                continue;
            }
            transform.Find("Image_BG/Item_Seat_" + i + "/Text_Name").GetComponent<Text>().text = player.gameData.Name;
            if (!string.IsNullOrEmpty(player.gameData.PicUrl))
            {
                Image headImage = transform.Find("Image_BG/Item_Seat_" + i + "/Image_Mask/Image_Head").GetComponent<Image>();
                AsyncImageDownload.Instance.SetAsyncImage(player.gameData.PicUrl, headImage);
            }

            if (player.gameData.Uid == uid)
            {
                transform.Find("Image_BG/Item_Seat_" + i + "/Text_XuanZeing").gameObject.SetActive(false);
                transform.Find("Image_BG/Item_Seat_" + i + "/Image_Label").gameObject.SetActive(true);
                requestPlayerUid = uid;
                transform.Find("Image_BG/Text_Title").GetComponent<Text>().text = player.gameData.Name + "发起投票解散牌局";
                // When the requester is at index 0, the buttons are disabled at once. This panel
                // then sends no answer, and the timeout does not agree for it.
                if (i == 0)
                {
                    UnableBtn();
                }
            }
        }

        // Replaces the 180-second default.
        countdownTime = _remainTimer;
        countdownText.gameObject.SetActive(true);
        startCountdown = true;
        // Starts at 1, counting the requester's own agreement.
        agreeNum = 1;
    }

    public void OnPlayerResponse(int seatId, bool isAgree)
    {
        // seatId is used directly as the Item_Seat_ slot index, the same indexing as the players
        // array.
        transform.Find("Image_BG/Item_Seat_" + seatId + "/Text_XuanZeing").gameObject.SetActive(false);
        transform.Find("Image_BG/Item_Seat_" + seatId + "/Image_Label").gameObject.SetActive(true);

        if (!isAgree)
        {
            transform.Find("Image_BG/Item_Seat_" + seatId + "/Image_Label").GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Room/label_reject");
            disagreeNum++;
            // The second rejection closes the panel after one second.
            if (disagreeNum > 1 && !isRemainDelete)
            {
                Destroy(gameObject, 1f);
                isRemainDelete = true;
            }
        }
        else
        {
            agreeNum++;
            // The third agreement closes the panel after 0.2 seconds and marks the room as not
            // playing. Counting from the requester, the tally goes 1 → 2 → 3.
            if (agreeNum > 2)
            {
                RoomController.roomConfig.IsPlaying = false;
                Destroy(gameObject, 0.2f);
            }
        }
    }

    public void OnBtnOkClicked()
    {
        ProCtsRespDestroyTable data = new ProCtsRespDestroyTable();
        data.Agree = 1;
        data.FireUid = requestPlayerUid;
        SocketMgr.room.SendMsg(ROOM_MSG_ID.CTS_RESP_DESTROY_TABLE, data);
        UnableBtn();
    }

    public void OnBtnCancelClicked()
    {
        ProCtsRespDestroyTable data = new ProCtsRespDestroyTable();
        data.Agree = 0;
        data.FireUid = requestPlayerUid;
        SocketMgr.room.SendMsg(ROOM_MSG_ID.CTS_RESP_DESTROY_TABLE, data);
        UnableBtn();
    }

    /// <summary>
    /// The null check on countdownText makes repeat calls from Start and InitInfo harmless.
    /// </summary>
    public void Init()
    {
        if(countdownText != null)
        {
            return;
        }
        countdownText = transform.Find("Image_BG/Button_Accept/Text").GetComponent<Text>();
        GetButton("Image_BG/Button_Accept", OnBtnOkClicked);
        GetButton("Image_BG/Button_Reject", OnBtnCancelClicked);
    }

    /// <summary>
    /// Disabling Accept also stops the timeout in Update from agreeing.
    /// </summary>
    private void UnableBtn()
    {
        transform.Find("Image_BG/Button_Accept").GetComponent<Button>().interactable = false;
        transform.Find("Image_BG/Button_Reject").GetComponent<Button>().interactable = false;
    }
}
