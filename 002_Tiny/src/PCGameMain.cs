using UnityEngine;
using System.IO;
using System.Reflection;

public class PCGameMain : MonoBehaviour
{
    public static string server_ip = "http://203.0.113.10:17179";

    void Start () {
        string dllPath = Application.dataPath + "/Dlls/GameCore.dll";
        Assembly assembly = null;

        // Both DLLs are loaded from the Dlls folder under Application.dataPath, where the build puts
        // them. If both load, assembly ends up as GameLogic, which is where LogicInitManager is looked up.
        if (File.Exists(dllPath))
        {
            byte[] dllBytes = File.ReadAllBytes(dllPath);
            assembly = Assembly.LoadFile(dllPath);
        }

        string logicDllPath = Application.dataPath + "/Dlls/GameLogic.dll";
        if (File.Exists(logicDllPath))
        {
            byte[] dllBytes = File.ReadAllBytes(logicDllPath);
            assembly = Assembly.LoadFile(logicDllPath);
        }
        // Calls LogicInitManager.ins.Init(). If neither DLL was found, assembly is null and
        // nothing runs.
        InvokeAssembly(assembly, "LogicInitManager", "ins", "Init", null);
    }

    /// <summary>
    /// 反射执行
    /// </summary>
    public static void InvokeAssembly(Assembly assembly, string className, string propName, string methodName, object[] args)
    {
        if (assembly != null)
        {
            // Needs a public static property named propName; a missing type, property or method
            // throws a NullReferenceException.
            var t = assembly.GetType(className);
            PropertyInfo instanceProperty = t.GetProperty(propName);
            var instance = instanceProperty.GetGetMethod().Invoke(null, null);
            var method = instance.GetType().GetMethod(methodName);
            method.Invoke(instance, args);
        }
    }
}
