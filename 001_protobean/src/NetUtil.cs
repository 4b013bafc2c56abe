/*
 * Static helpers shared across the game: pass-throughs to a single BaseSerialize instance, plus
 * random numbers, platform-specific streaming paths, ground snapping and screen scaling. Every
 * serialization, encryption, compression and WWW call forwards to serizlizeObj. That field must
 * therefore be assigned before any of these calls runs, or a NullReferenceException follows.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;

public class NetUtil
{
    public enum FIX_SIZE { FIX_WIDTH,FIX_HEIGHT, FIX_AUTO, FIX_NO_BORDER, FIX_EXACT }

    public static BaseSerialize serizlizeObj;

    static public int RandomVal(int min, int max)
    {
        if (min == max)
        {
            return min;
        }
        // For min < max the result runs from min to max - 1. For example, min 1 and max 5 take a
        // float in [0, 1000000], mod 4, plus 1, truncated to 1..4. min == max returns min directly
        // and avoids a modulo by zero.
        return (int)((UnityEngine.Random.value * 1000000f) % (max - min) + min);
    }
    
    static public T DeSerializeProtobuf<T>(Byte[] data)
    {
        return serizlizeObj.DeSerializeProtobuf<T>(data);
    }
    
    static public byte[] SerializeProtobuf(System.Object ex)
    {
        return serizlizeObj.SerializeProtobuf(ex);
    }
   
    static public byte[] encryption(byte[] data)
    {
        return serizlizeObj.encryption(data);
    }
  
    static public byte[] decryption(byte[] data)
    {
        return serizlizeObj.decryption(data);
    }

    static public byte[] comp(byte[] data)
    {
        return serizlizeObj.comp(data);
    }
 
    static public byte[] uncomp(byte[] data, int len)
    {
        return serizlizeObj.uncomp(data, len);
    }

    public static string GetStreamingPath(string path)
    {
        // iOS, Android (inside the apk, hence the jar: scheme) and all other platforms keep
        // streaming assets under different roots.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://" + Application.dataPath + "/Raw/" + path;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return "jar:file://" + Application.dataPath + "!/assets/" + path;
        }
        else
        {
            return "file://" + Application.dataPath + "/StreamingAssets/" + path;
        }
    }

    public static Vector3 GetGround(Vector3 position,float offset=0.05f,float len =20f,int layerMask = 1)
    {
        RaycastHit hit;
        Ray ray = new Ray(position, Vector3.down);
        // Casts straight down for at most len units against layerMask (default 1, the first
        // layer). On a hit the point is raised by offset, e.g. ground at y 2 with offset 0.05
        // gives 2.05; otherwise the original y is kept.
        bool isHit = Physics.Raycast(ray, out hit, len, layerMask);
        float y = position.y;
        if (isHit)
        {
            y = hit.point.y + offset;
        }
        return new Vector3(position.x, y, position.z);
    }

    public static Vector3 FixSize(Vector2 size, FIX_SIZE fix)
    {
        // These are screen-to-design ratios; for example, a 1920x1080 screen with a 960x640 design
        // gives sw 2 and sh 1.6875.
        float sw = Screen.width / size.x;
        float sh = Screen.height / size.y;
        switch (fix)
        {
            case FIX_SIZE.FIX_WIDTH:
                return new Vector3(sw, sw, 1);
            case FIX_SIZE.FIX_HEIGHT:
                return new Vector3(sh, sh, 1);
            // Auto takes the smaller ratio (1.6875 above) so the whole design fits on screen;
            // no-border takes the larger ratio (2) so the screen is filled and one axis overflows.
            case FIX_SIZE.FIX_AUTO:
                if (sw < sh)
                    return new Vector3(sw, sw, 1);
                return new Vector3(sh, sh, 1);
            case FIX_SIZE.FIX_NO_BORDER:
                if (sw < sh)
                    return new Vector3(sh, sh, 1);
                return new Vector3(sw, sw, 1);
            case FIX_SIZE.FIX_EXACT:
                return new Vector3(sw, sh, 1);
        }
        // Reached only for values outside the enum's five members.
        return new Vector3(1, 1, 1);
    }

    public static WWW GetWWW(string path)
    {
        return serizlizeObj.GetWWW(path);
    }
}
