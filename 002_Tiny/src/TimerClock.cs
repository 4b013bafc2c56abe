/*
 * Drives the table countdown shown as two digit sprites, along with the seat and banker lights.
 * StartTimerClock sets the count, and FixedUpdate takes one off each time a full second of fixed
 * time has built up. It raises OnTimerHalf when the count reaches half of the start value and
 * OnTimerClockEnd when it drops below 1. Lights are chosen by each seat's offset from the east
 * seat set by SetEastDirection. Start fills the sprite and light arrays, so the setters only work
 * after it has run.
 */
using System;
using UnityEngine;

public class TimerClock : MonoBehaviour
{
    /// <summary>
    /// 时间计时结束后回调
    /// </summary>
    public Action<TimerType> OnTimerClockEnd;

    public Action<TimerType> OnTimerHalf;

    public static TimerClock instance;

    private TimerType timerType;

    private bool runing = false;

    private float timeElapse = 0;

    private int timeCount = 0;

    private int timeHalfCount = 0;

    private Sprite[] sprites = new Sprite[10];
    private GameObject[] lights = new GameObject[4];
    private GameObject[] btnZhuangLight = new GameObject[4];

    private SpriteRenderer sprite1;
    private SpriteRenderer sprite2;

    private SeatType eastType = SeatType.Seat_1;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        sprite1 = transform.Find("Sprite1").GetComponent<SpriteRenderer>();
        sprite2 = transform.Find("Sprite2").GetComponent<SpriteRenderer>();

        UnityEngine.Object[] text = Resources.LoadAll("Textures/Room/Timer/shumazi01");
        // Entry 0 of the loaded assets is skipped, and entries 1 to 10 fill digits 0 to 9. More
        // than 11 assets would overflow the ten-slot array.
        for (int i = 1; i < text.Length; i++)
        {
            sprites[i - 1] = text[i] as Sprite;
        }


        //灯光
        for (int i = 0; i < 4; i++)
        {
            lights[i] = transform.parent.Find("zhuo_004/zhuo_006_" + i).gameObject;
        }

        //庄特效
        for (int i = 0; i < 4; i++)
        {
            btnZhuangLight[i] = transform.parent.Find("zhuo_004/glow_"+i).gameObject;
        }
    }

    void FixedUpdate()
    {
        if (runing)
        {
            timeElapse += Time.fixedDeltaTime;
            if (timeElapse > 1)
            {
                // Subtracting 1 instead of resetting to zero keeps the leftover fraction, so the
                // ticks do not drift late.
                timeElapse--;
                timeCount--;
                // With time 10, the half mark is 5: the fifth tick fires OnTimerHalf and the tenth
                // fires OnTimerClockEnd. With time 1, the half mark is 0, so only the end callback
                // fires.
                if (timeCount < 1)
                {
                    runing = false;
                    if (OnTimerClockEnd != null)
                        OnTimerClockEnd(timerType);                   
                }
                else if(timeCount == timeHalfCount)
                {
                    if (OnTimerHalf != null)
                        OnTimerHalf(timerType);
                }
                SetTimerNum(timeCount);
            }
        }
    }

    /// <summary>
    /// 开启计时器
    /// </summary>
    /// <param name="time"></param>
    public void StartTimerClock(int time, TimerType type, SeatType seat)
    {
        timeElapse = 0;
        timeCount = time;
        // Integer division, so a start of 7 gives a half mark of 3.
        timeHalfCount = time/2;
        runing = true;
        this.timerType = type;
        SetTimerNum(time);
        SetSeatLight(seat);
    }
    /// <summary>
    /// 设置倒计时数字
    /// </summary>
    /// <param name="num"></param>
    public void SetTimerNum(int num)
    {
        // The value is clamped to 0 through 99 so both digit lookups stay in range.
        if (num < 0) num = 0;
        if (num > 99) num = 99;

        int n;

        // 37 shows sprites[3] and sprites[7]. 5 shows a leading sprites[0] and then sprites[5].
        if (num > 9)
        {
            n = num / 10;
            sprite1.sprite = sprites[n];
        }
        else
        {
            sprite1.sprite = sprites[0];
        }
        n = num % 10;

        sprite2.sprite = sprites[n];
    }

    /// <summary>
    /// 设置座位灯光
    /// </summary>
    /// <param name="seat"></param>
    public void SetSeatLight(SeatType seat)
    {
        // None returns before the lights are cleared, so the previous seat light stays on.
        if (seat == SeatType.None) return ;

        for (int i = 0; i < 4; i++)
        {
            lights[i].SetActive(false);
        }

        //座位差
        int cha = ((int)seat - (int) eastType + 4) % 4;

        lights[cha].SetActive(true);
    }
    /// <summary>
    /// 隐藏计时器
    /// </summary>
    public void HideTimerClock()
    {
        if (sprite1 != null)
            sprite1.enabled = false;

        if (sprite2 != null)
            sprite2.enabled = false;
    }
    /// <summary>
    /// 显示计时器
    /// </summary>
    public void ShowTimerClock()
    {
        if (sprite1 != null)
            sprite1.enabled = true;

        if (sprite2 != null)
            sprite2.enabled = true;
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void OnGameOver()
    {
        // The timer stops without firing OnTimerClockEnd.
        runing = false;
        SetTimerNum(0);
    }

    /// <summary>
    /// 设置东家方向
    /// </summary>
    /// <param name="seat"></param>
    public void SetEastDirection(SeatType seat)
    {
        this.eastType = seat;
        Transform trans = transform.parent.Find("zhuo_004");
        // The east seat turns zhuo_004 about z: seat index 0 gives 90 degrees, 1 gives 0 and 2
        // gives -90.
        trans.localRotation = Quaternion.Euler(-90, 0, 90 - (((int)eastType - 0)*90));
    }

    /// <summary>
    /// 设置庄家按钮光
    /// </summary>
    /// <param name="seat"></param>
    public void SetZhuanBtnLight(SeatType seat)
    {
        for (int i = 0; i < btnZhuangLight.Length; i++)
        {
            btnZhuangLight[i].SetActive(false);
        }
        
        // The glows are cleared before this check, so passing None turns every banker glow off.
        if (seat == SeatType.None) return;

        ////与东家的位置差
        int cha = ((int)seat - (int)eastType + 4) % 4;

        btnZhuangLight[cha].SetActive(true);
    }
}
