/*
 * Keeps named timers in one dictionary and drives them all from a single MonoBehaviour's Update.
 * Callers reach the component through the static ins, which is set in Awake. Each Add method packs
 * its settings into a Hashtable with Hash, hands it to a new HTimer and stores that under a name.
 * Every frame, each stored HTimer gets the unscaled frame time. An empty name gets a generated
 * one, and a duplicate is logged and dropped. Stop, Continue, Restart and trigger-time changes
 * reach the stored timer by name. The component is enabled by each add and disabled by RemoveTimer
 * once the dictionary is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 回调完毕后自动移除
/// 需要不移除的话可以在回调用自行添加一个移除的计时器名字防止重名
/// 方便使用的话可以添加一个带参数的回调
/// </summary>

public class TimerManager : MonoBehaviour
{
    /// <summary>
    /// 默认计时器实例
    /// </summary>
    private static TimerManager instance;
    /// <summary>
    /// Returns null until some TimerManager has run Awake. If several exist, it returns the one
    /// that woke last.
    /// </summary>
    public static TimerManager ins
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Counter behind GetName. It only ever grows, so the names it generates stay distinct within
    /// this component.
    /// </summary>
    private int nameNum = 0;

    /// <summary>
    /// Timers keyed by name, with at most one timer per name.
    /// </summary>
    private Dictionary<string, HTimer> _dataDic = new Dictionary<string, HTimer>();

    /// <summary>
    /// 给计时器类添加默认实例
    /// </summary>
    private void Awake()
    {
        instance = this;
        // Starts disabled so Update does not run with no timers. Adding a timer enables it,
        // and removing the last one disables it again.
        this.enabled = false;
    }
    /// <summary>
    /// 推动监听的计时器
    /// 
    /// </summary>
    private void Update()
    {
        // Once a frame, by the frame's unscaled time, so timers keep real time when Time.timeScale
        // is 0 or changed.
        float time = Time.unscaledDeltaTime;
        // Keys are copied first so timers can be added or removed during the loop without breaking
        // enumeration. ContainsKey then skips any name removed earlier in the same pass. Timers
        // added during the pass are not in the copy and get their first update next frame.
        List<string> nameList = new List<string>(_dataDic.Keys);
        for (int i = nameList.Count - 1; i >= 0; i--)
        {
            if (_dataDic.ContainsKey(nameList[i]))
            {
                _dataDic[nameList[i]].Update(time);
            }
        }
    }
    /// <summary>
    /// 给回调函数传参
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public static Hashtable Hash(params object[] args)
    {
        // Pairs the arguments as key, value, key, value. For example, Hash("name", "a",
        // "triggerTime", 2f) holds two entries. An odd count logs an error and returns null, and a
        // repeated key makes Hashtable.Add throw.
        Hashtable hashTable = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("TimerManager Error: Hash requires an even number of arguments!");
            return null;
        }
        else
        {
            int i = 0;
            while (i < args.Length - 1)
            {
                hashTable.Add(args[i], args[i + 1]);
                i += 2;
            }
            return hashTable;
        }
    }
    /// <summary>
    /// 添加计时器
    /// </summary>
    /// <param name="name">计时器名字</param>
    /// <param name="triggerTime">触发时间</param>
    /// <param name="callBack">到时回调函数</param>
    /// <param name="callBackParam">回调函数传值</param>
    public void AddTimer(object o, string name, float triggerTime, Action<object> callBack, object callBackParam)
    {
        // Only the empty string is replaced with a generated name. A null name is passed to
        // ContainsKey, which throws for a null key.
        if (name == "")
        {
            name = GetName();
        }
        if (!_dataDic.ContainsKey(name))
        {
            // Settings travel under fixed keys ("Object", "name", "triggerTime", "callBack",
            // "param"). o is stored under "Object", which is what RemoveTimer(object) matches
            // against.
            HTimer timer = new HTimer(Hash("Object", o, "name", name, "triggerTime", triggerTime, "callBack", callBack, "param", callBackParam));
            _dataDic[name] = timer;
            if (!enabled)
            {
                enabled = true;
            }
        }
        else
        {
            // The first timer under a name is kept. This one is dropped with a log message and no
            // exception.
            Debug.Log("!!!-----TimerManager AddTimer 当前添加的 " + name + " 计时器名字重复了-----!!!");
        }
    }
    /// <summary>
    /// 添加计时器 没有回调参数
    /// </summary>
    /// <param name="name">计时器名字</param>
    /// <param name="triggerTime">触发时间</param>
    /// <param name="callBack">到时回调函数</param>
    public void AddTimer(object o, string name, float triggerTime, Action callBack)
    {
        if (name == "")
        {
            name = GetName();
        }
        if (!_dataDic.ContainsKey(name))
        {
            // Same keys as the overload above except "param", because this Action callback takes
            // no argument.
            HTimer timer = new HTimer(Hash("Object", o, "name", name, "triggerTime", triggerTime, "callBack", callBack));
            _dataDic[name] = timer;
            if (!enabled)
            {
                enabled = true;
            }
        }
        else
        {
            Debug.Log("!!!-----TimerManager AddTimer 当前添加的 " + name + " 计时器名字重复了-----!!!");
        }
    }
    public void AddTimerArgs(object o, string name, params object[] args)
    {
        if (name == "")
        {
            name = GetName();
        }
        if (!_dataDic.ContainsKey(name))
        {
            // args must be key, value pairs in the form Hash expects. They must not contain "name"
            // or "Object", because adding those keys again below makes Hashtable.Add throw.
            Hashtable table = Hash(args);
            table.Add("name", name);
            table.Add("Object", o);
            HTimer timer = new HTimer(table);
            _dataDic[name] = timer;
            if (!enabled)
            {
                enabled = true;
            }
        }
        else
        {
            Debug.Log("!!!-----TimerManager AddTimer 当前添加的 " + name + " 计时器名字重复了-----!!!");
        }
    }
    /// <summary>
    /// 添加计时器
    /// </summary>
    /// <param name="name">计时器名字</param>
    /// <param name="triggerTime">触发时间</param>
    /// <param name="callBack">到时回调函数</param>
    /// <param name="callBackParam">回调函数传值</param>
    /// <param name="callBackNum">回调次数</param>
    public void AddTimer(object o, string name, float triggerTime, int callBackNum, Action<object> callBack, object callBackParam, Action<object> endCallBack = null, object endParam = null, bool startCallBack = true)
    {
        if (name == "")
        {
            name = GetName();
        }
        if (!_dataDic.ContainsKey(name))
        {
            // Adds "callBackNum", "startCallBack", "endCallBack" and "endParam" to the usual keys.
            // The defaults null, null and true are stored as given.
            HTimer timer = new HTimer(Hash("Object", o, "name", name, "callBackNum", callBackNum, "triggerTime", triggerTime, "callBack", callBack, "param", callBackParam, "startCallBack", startCallBack, "endCallBack", endCallBack, "endParam", endParam));
            _dataDic[name] = timer;
            if (!enabled)
            {
                enabled = true;
            }
        }
        else
        {
            Debug.Log("!!!-----TimerManager AddTimer 当前添加的 " + name + " 计时器名字重复了-----!!!");
        }
    }
    /// <summary>
    /// 获取随机名字
    /// </summary>
    /// <returns>随机名字</returns>
    public string GetName()
    {
        // Increments before use, so names run TimerManager_RandomName_1, TimerManager_RandomName_2
        // and so on. A caller-chosen name of the same form can clash, and AddTimer then logs it as
        // a duplicate.
        nameNum++;
        return "TimerManager_RandomName_" + nameNum;
    }
    /// <summary>
    /// 移除计时器 慎用 会将计时器直接移除
    /// 在回调结束后如果没有用绑定数据,不需要在再次根据名字移除
    /// 如果是想重新开始倒计时   使用方法 RestartTimer()
    /// </summary>
    /// <param name="name">名字</param>
    public void RemoveTimer(string name)
    {
        if (_dataDic.ContainsKey(name))
        {
            _dataDic.Remove(name);
        }
        // This runs even when name was not present, so any remove call on an empty manager
        // switches Update off.
        if (!(_dataDic.Count > 0))
        {
            this.enabled = false;
        }
    }
    /// <summary>
    /// 移除计时器,会根据传入对象 删除所有属于该对象的timer
    /// </summary>
    /// <param name="o"></param>
    public void RemoveTimer(object o)
    {
        List<string> removeNameList = new List<string>();
        HTimer timer;
        // Names are copied first because RemoveTimer(string) changes the dictionary, which would
        // break a foreach over its live keys.
        foreach (var name in _dataDic.Keys)
        {
            removeNameList.Add(name);
        }
        foreach (var temp in removeNameList)
        {
            timer = _dataDic[temp];
            // Only timers whose stored owner is this very reference are removed. A timer added
            // under a different but equal-looking object stays.
            if (timer != null && timer.parentObject == o)
            {
                RemoveTimer(temp);
            }
        }
    }
    /// <summary>
    /// 指定计时器停止计时
    /// </summary>
    /// <param name="name">名字</param>
    public void StopTimer(string name)
    {
        // Unknown names are ignored silently, here and in ContinueTimer, RestartTimer and
        // ResetTriggerTimeTimer.
        if (_dataDic.ContainsKey(name))
        {
            _dataDic[name].Stop();
        }
    }
    /// <summary>
    /// 指定计时器继续计时
    /// </summary>
    /// <param name="name">名字</param>
    public void ContinueTimer(string name)
    {
        if (_dataDic.ContainsKey(name))
        {
            _dataDic[name].Continue();
        }
    }
    /// <summary>
    /// 指定计时器重新计时
    /// 重启后会自动直接继续
    /// </summary>
    /// <param name="name">名字</param>
    public void RestartTimer(string name)
    {
        if (_dataDic.ContainsKey(name))
        {
            _dataDic[name].Restart();
        }
    }
    /// <summary>
    /// 指定计时器重新配置回调时间
    /// 重启后会自动直接继续
    /// </summary>
    /// <param name="name">名字</param>
    public void ResetTriggerTimeTimer(string name,float triggerTime)
    {
        if (_dataDic.ContainsKey(name))
        {
            _dataDic[name].ResetTriggerTime(triggerTime);
        }
    }
}
