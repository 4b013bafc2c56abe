/*
 * Routes log lines to one of several outputs, chosen by the output field, through a single lazily
 * created instance that also subscribes to Application.logMessageReceived. The static Log, Warn
 * and LogError methods call LogString directly. Messages raised through Unity's Debug API arrive
 * in HandleLog instead, which filters them by level and unity_debug_level before forwarding. In
 * SCREEN mode, entries collect in tmpLog, which OnGUI draws whenever it is called.
 */
using UnityEngine;
using System;

/// <summary>
/// Debug.Log 接管
/// 控制日志的输出目标
/// </summary>
public class Loger
{
    /// <summary>
    /// 输出日志类型
    /// </summary>
	public enum OUTPUT : int
    {
        NONE = 0,
        /// <summary>
        /// 输出到 Unity 的 Console 界面中
        /// </summary>
        CONSOLE = 1,
        /// <summary>
        /// 直接输出到客户端屏幕
        /// UnityEngine 界面上
        /// </summary>
        SCREEN = 2,
        /// <summary>
        /// 输出到日志文件
        /// </summary>
        FILE = 3,
        /// <summary>
        /// 发送到服务器
        /// </summary>
        SERVER = 4
    }

    public enum LEVEL : int
    {
        /// <summary>
        /// 输出所有日志
        /// </summary>
        INFO,
        /// <summary>
        /// 处理错误和警报
        /// </summary>
        WARN,
        /// <summary>
        /// 只处理错误
        /// </summary>
        ERROR
    }

    public OUTPUT output = OUTPUT.CONSOLE;
    public LEVEL level = LEVEL.INFO;
    /// <summary>
    /// Minimum level a captured Unity message must reach to be forwarded; with the default ERROR, a
    /// warning raised through Debug.LogWarning is classed WARN and dropped even when level is INFO.
    /// </summary>
    public LEVEL unity_debug_level = LEVEL.ERROR;
    protected string tmpLog = "";
    public Loger()
    { }

    static Loger loger = null;
    static Loger GetLoger()
    {
        if (loger == null)
        {
            loger = new Loger();
            loger.RegisterLogCallback();
        }
        return loger;
    }

    public void RegisterLogCallback()
    {
        Application.logMessageReceived += HandleLog;
    }

    /// <summary>
    /// 收集程序出错信息
    /// </summary>
    /// <param name="logString"></param>
    /// <param name="stackTrace"></param>
    /// <param name="type"></param>
    protected virtual void HandleLog(string logString, string stackTrace, LogType logType)
    {
        // Besides leaving Unity's console output alone, this return keeps LogConsole's own Debug
        // calls from coming back through this handler and being logged a second time.
        if (output == OUTPUT.CONSOLE)
        {
            // 默认就是输出到控制台的
            return;
        }

        bool flag = false;
        LEVEL log_level = LEVEL.INFO; // 初始化为这个等级

        switch (level)
        {
            case LEVEL.INFO:
                if (logType == LogType.Error || logType == LogType.Exception)
                {
                    log_level = LEVEL.ERROR;
                }
                else if (logType != LogType.Log)
                {
                    log_level = LEVEL.WARN;
                }
                flag = true;
                logString += stackTrace;
                break;
            case LEVEL.WARN:
                // At WARN every non-Log type, errors and exceptions included, is classed WARN, so
                // with unity_debug_level at ERROR nothing passes at this level.
                if (logType != LogType.Log)
                {
                    flag = true;
                    log_level = LEVEL.WARN;
                    logString += stackTrace;
                }
                break;
            case LEVEL.ERROR:
                if (logType == LogType.Error || logType == LogType.Exception)
                {
                    flag = true;
                    log_level = LEVEL.ERROR;
                    logString += stackTrace;
                }
                break;
        }

        if (flag && log_level >= unity_debug_level)
        {
            LogString(log_level, logString);
        }
    }
    protected virtual void LogString(LEVEL level, string str)
    {
        switch (output)
        {
            case OUTPUT.CONSOLE:
                LogConsole(level, str);
                break;
            case OUTPUT.SCREEN:
                LogScreen(level, str);
                break;
            case OUTPUT.FILE:
                LogFile(level, str);
                break;
            case OUTPUT.SERVER:
                LogServer(level, str);
                break;
        }
    }

    public void OnGUI()
    {
        if (output != OUTPUT.SCREEN) return;


        // The label covers the screen minus 200 pixels on the right and bottom edges.
        GUI.Label(new Rect(0, 0, Screen.width - 200, Screen.height - 200), tmpLog);
    }

    public void ClearSceneLog()
    {
        tmpLog = string.Empty;
    }

    protected virtual void LogScreen(LEVEL level, string str)
    {
        // This is the only place where the level field filters messages sent through the static
        // methods; the console path ignores it.
        if (level < this.level) return;

        tmpLog = "[" + level.ToString() + "] " + DateTime.Now + " =>" + str + "\n" + tmpLog;
        // New entries are prepended, so trimming keeps the newest text: once the log grows past
        // 4000 characters, only its first 1000 remain.
        if (tmpLog.Length > 4000)
        {
            tmpLog = tmpLog.Substring(0, 1000);
        }
    }

    protected virtual void LogServer(LEVEL level, string str)
    {

    }

    protected virtual void LogFile(LEVEL level, string str)
    {
    }

    protected virtual void LogConsole(LEVEL level, string str)
    {
        str = DateTime.Now + " => " + str;
        switch (level)
        {
            case LEVEL.INFO:
                Debug.Log(str);
                break;
            case LEVEL.WARN:
                Debug.LogWarning(str);
                break;
            case LEVEL.ERROR:
                Debug.LogError(str);
                break;
        }
    }

    /// <summary>
    /// log error
    /// </summary>
    /// <param name="str"></param>
    public static void LogError(string str)
    {
		GetLoger().LogString(LEVEL.ERROR, str);
    }
    /// <summary>
    /// log warn
    /// </summary>
    /// <param name="str"></param>
    public static void Warn(string str)
    {
		GetLoger().LogString(LEVEL.WARN, str);
    }

    /// <summary>
    /// log
    /// </summary>
    /// <param name="str"></param>
    public static void Log(string str)
    {
        GetLoger().LogString(LEVEL.INFO, str);
    }
    /// <summary>
    /// log
    /// </summary>
    /// <param name="values"></param>
    public static void Log(params System.Object[] values)
    {
        // Values are joined with underscores, so Log("SEND SOCKET:", 5, "X") logs "SEND
        // SOCKET:_5_X"; each value must be non-null, because ToString is called on it.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < values.Length; i++)
        {
            sb.Append(values[i].ToString());
            if (i != values.Length - 1) sb.Append("_");
        }
        Log(sb.ToString());
    }

}
