/*
 * At startup, loads two assemblies' bytes from platform-specific asset paths, passes them through
 * UnZipData and DecryptDll, and loads them with Assembly.Load. Once the GameLogic assembly is in
 * place, it starts that assembly by reflection. InvokeAssembly is the way into the loaded code; it
 * does nothing until logicAssembly has been set, which happens only after GameLogic loads.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 热更新dll加载
/// </summary>
public class DllLoader : MonoBehaviour {
    static public Assembly logicAssembly = null;        // Lib_Mono程序集
    // Use this for initialization
    void Start () {
        StartCoroutine(LoadAllDll());
    }
    
    IEnumerator LoadAllDll()
    {
        // GameCore is loaded before GameLogic, so it is already in the AppDomain when GameLogic's
        // init runs.
        string []list = new string[] {"GameCore","GameLogic"};
        foreach (string dll in list)
        {
            WWW www = new WWW(DllPath(dll));
           // Waits for the request to finish before its bytes are read.
           yield return www;
            Util.WriteDownLoadedFile(www.url, www.bytes);
            byte[] dllByte = DecryptDll(Util.UnZipData(www.bytes));
            Assembly assembly = Assembly.Load(dllByte); // 加载到数据到程序集，AppDomain中

            if (dll == "GameLogic") {
                logicAssembly = assembly;
                GameInit(dllByte);
            }
        }
    }

    void GameInit(byte[] bytes)
    {
        // Reflects on the static property ins of LogicInitManager to get the instance, then calls
        // its Init with no arguments.
        InvokeAssembly("LogicInitManager", "ins", "Init", null); // 启动游戏, 同PCGameMain
    }

    /// <summary>
    /// 运行Dll,必须在dll加载后,被调用
    /// </summary>
    public static void InvokeAssembly(string className, string propName,string methodName, object[] args)
    {
        if (logicAssembly != null) {
            Type t = logicAssembly.GetType(className);
            // The property must be public and static, because its getter is invoked with a null
            // target.
            PropertyInfo info = t.GetProperty(propName); // 使用属性获取单例
            object value = info.GetGetMethod().Invoke(null, null); // 获取属性值
            MethodInfo method = value.GetType().GetMethod(methodName);
            method.Invoke(value, args); // 调用实例的方法
        }
    }

    /// <summary>
    /// Dll解密
    /// </summary>
    public static byte[] DecryptDll(byte[] bytes)
    {
        // Returns the input unchanged, so the bytes are loaded exactly as they come out of
        // UnZipData.
        return bytes;
    }

    /// <summary>
    /// 加载界面获取对应平台dll的URL路径 
    /// </summary>
    public static string DllPath(string dllName)
    {
        string dll_path = "bytes/"+dllName+".bytes";
        return GetAssetsPath(dll_path);  
    }

    public static string GetAssetsPath(string path) {
        if (Application.platform == RuntimePlatform.Android) {
            // On Android a copy in persistentDataPath wins over the one packed inside the APK,
            // which is read through a jar:file URL.
            if (File.Exists(Application.persistentDataPath + "/" + path))
                return "file:///" + Application.persistentDataPath + "/" + path;
            else
                return "jar:file://" + Application.dataPath + "!/assets/"+path;
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            return "file://" + Application.dataPath + "/Raw/" + path;
        } else {
            return "file://" + Application.dataPath + "/StreamingAssets/" + path;
        }
    }
}
