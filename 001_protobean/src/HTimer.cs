/*
 * Counts elapsed time from deltas that the caller supplies and fires a tick callback each time the
 * running total passes triggerTime. It restarts after each tick until callBackNum ticks have run,
 * then fires the end callback. The constructor reads all of its settings from a Hashtable with
 * string keys, and something outside must drive Update with each frame's delta. On the final tick
 * the timer removes itself from TimerManager.ins by name before it runs the callbacks, so name
 * must match the key it was registered under.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 计时器
/// </summary>
public class HTimer
{
    public string name = "";
    public object parentObject = null; //渠道计时器的上级
    private float useCurTime;
    private float triggerTime;
    private bool isRunning = true;
    /// <summary>
    /// Passing this as callBackNum makes the timer repeat without end: decrementing from -1 gives
    /// -2, -3 and so on, which never reaches the zero that ends it.
    /// </summary>
    public const int CONTINUOUSLY = -1;
    private int callBackNum = 1;

    public Action callBack = null;
    public Action<object> paramCallBack = null;
    public object param = null;

    public Action endCallBack = null;
    public Action<object> endParamCallBack = null;
    public object endParam = null;

    public HTimer(Hashtable args)
    {
        useCurTime = 0;
        if (args.Contains("name"))
        {
            name = (string)args["name"];
        }

        if (args.Contains("triggerTime"))
        {
            triggerTime = (float)args["triggerTime"];
        }

        if (args.Contains("Object"))
        {
            parentObject = args["Object"];
        }

        if (args.Contains("callBackNum"))
        {
            callBackNum = (int)args["callBackNum"];
        }

        if (args.Contains("param"))
        {
            // When a "param" key is present, the "callBack" entry is cast to Action<object> and
            // the plain callBack stays null, so only one of the two tick callbacks is ever set;
            // the end pair below follows the same rule.
            paramCallBack = (Action<object>)args["callBack"];
            param = args["param"];
        }
        else if (args.Contains("callBack"))
        {
            callBack = (Action)args["callBack"];
        }

        if (args.Contains("endParam"))
        {
            endParamCallBack = (Action<object>)args["endCallBack"];
            endParam = args["endParam"];
        }
        else if (args.Contains("endCallBack"))
        {
            endCallBack = (Action)args["endCallBack"];
        }

        if (args.Contains("startCallBack"))
        {
            // Fires the tick callback once at construction without changing callBackNum, so this
            // extra call does not count as one of the ticks.
            if ((bool)args["startCallBack"] == true)
            {
                if (callBack != null)
                {
                    callBack();
                }
                if (paramCallBack != null)
                {
                    paramCallBack(param);
                }
            }
        }
    }

    /// <summary>
    /// 相加
    /// </summary>
    /// <param name="deltaTime"></param>
    public void Update(float deltaTime)
    {
        if (isRunning)
        {
            useCurTime += deltaTime;
            // The comparison is strict and Restart discards any overshoot: with triggerTime 1 and
            // deltas of 0.4, the total goes 0.4, 0.8, 1.2 and fires on the third Update, then
            // counting begins again from 0.
            if (useCurTime > triggerTime)
            {
                isRunning = false;
                callBackNum--;
                if (callBackNum == 0)  //最终被移除
                {
                    TimerManager.ins.RemoveTimer(name);
                }

                if (callBack != null)
                {
                    callBack();
                }
                if (paramCallBack != null)
                {
                    paramCallBack(param);
                }

                if (callBackNum == 0)
                {
                    if (endCallBack != null)
                    {
                        endCallBack();
                    }
                    if (endParamCallBack != null)
                    {
                        endParamCallBack(endParam);
                    }
                }
                else
                {
                    Restart();
                }
            }
        }

    }

    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
        isRunning = false;
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void Continue()
    {
        isRunning = true;
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    public void Restart()
    {
        isRunning = true;
        useCurTime = 0;
    }

    /// <summary>
    /// 重置计时时间
    /// </summary>
    /// <param name="second"></param>
    public void ResetTriggerTime(float second)
    {
        triggerTime = second;
    }
}
