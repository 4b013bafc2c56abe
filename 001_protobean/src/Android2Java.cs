/*
 * Calls static methods on one fixed Java class: each call opens a fresh AndroidJavaClass handle,
 * invokes the named method, returns its typed result when asked, then disposes the handle.
 */
using UnityEngine;

public class Android2Java
{
    private const string JavaClass = "com.calvotix.GameUtil";

    public static void CallStatic(string methodName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(JavaClass))
        {
            jc.CallStatic(methodName, args);
        }
    }

    public static ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(JavaClass))
        {
            return jc.CallStatic<ReturnType>(methodName, args);
        }
    }
}
