/*
 * Loads a game-logic assembly from an asset bundle at runtime and lets other code reach it by type
 * name. Init starts LoadDll on CoroutineMgr's object. Once the bundle's TextAsset bytes are loaded
 * as an Assembly, onCompelte fires and LogicInitManager's Init is invoked through InvokeMethod.
 * InvokeMethod and AddComponent look types up in that assembly, so until loading has finished they
 * do nothing or fall back.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

public static class DllManager
{
    public static UnityAction onCompelte;
    private static readonly string dllName = "gamelogic.bytes";
    private static readonly string dllBundleName = "gamelogic.assetbundle";
    /// <summary>
    /// Stays null until LoadDll succeeds; while it is null, InvokeMethod does nothing and
    /// AddComponent resolves the name with Type.GetType instead.
    /// </summary>
    private static Assembly assembly;


    public static void Init()
    {
        CoroutineMgr.instance.StartCoroutine(LoadDll());
    }

    private static IEnumerator LoadDll()
    {
        string fullPath = StorePath + "dlls/" + dllBundleName;
        AssetBundle bundle = AssetBundle.LoadFromFile(fullPath);
        yield return bundle;
        if(bundle == null)
        {
            Debug.Log("未能成功加载dll");
            yield break;
        }

        TextAsset asset = bundle.LoadAsset("gamelogic", typeof(TextAsset)) as TextAsset;
        assembly = Assembly.Load(asset.bytes);

        if(onCompelte != null)
        {
            onCompelte();
        }
        // Runs after onCompelte, so its subscribers run once the assembly is loaded but before the
        // logic's own Init.
        InvokeMethod("LogicInitManager", "ins", "Init", null);
        Debug.Log("动态加载Dll成功");
    }

    /// <summary>
    /// Mobile builds read from persistentDataPath and others from streamingAssetsPath; both end
    /// with a slash so file names can be appended.
    /// </summary>
    public static string StorePath
    {
        get
        {
            if (UnityEngine.Application.isMobilePlatform)
            {
                return UnityEngine.Application.persistentDataPath + "/";
            }
            else
            {
                return UnityEngine.Application.streamingAssetsPath + "/";
            }
        }
    }


    public static void InvokeMethod(string className, string propName, string methodName, object[] args)
    {
        if (assembly != null)
        {           
            Type type = assembly.GetType(className);
            if (type != null)
            {
                // propName must name a static property: its getter is invoked with a null target,
                // and the instance it returns receives the method call.
                PropertyInfo prop = type.GetProperty(propName);
                object obj = prop.GetGetMethod().Invoke(null, null);
                MethodInfo method = obj.GetType().GetMethod(methodName);
                method.Invoke(obj, args);
                Debug.Log("动态执行了脚本" + className);
            }
        }
    }



    public static void AddComponent(GameObject obj, string comName)
    {
        if (obj == null || string.IsNullOrEmpty(comName)) return;
        if (assembly != null)
        {
            Type type = assembly.GetType(comName);
            if (type != null && obj.GetComponent(type) == null)
            {
                obj.AddComponent(type);
            }
        }
        else
        {
            if (obj.GetComponent(comName) == null)
            {
                obj.AddComponent(Type.GetType(comName));
            }
        }
    }


}
