using UnityEngine;
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Security.Cryptography;

public class Util
{
    /// <summary>
    /// Relative paths written to the local cache. It is an ArrayList, so the same path can appear
    /// more than once.
    /// </summary>
    public static ArrayList persistentFiles = new ArrayList();
    public static Dictionary<string, int> oldFileVersion = new Dictionary<string, int>();
    public static Dictionary<string, int> fileVersion = new Dictionary<string, int>();

    public static string GetAssetsPath(string path)
    {
        if (!path.EndsWith(".assetbundle") && !path.Equals("StreamingAssets"))
        {
            path = path + ".assetbundle";
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            return "file:///" + Application.persistentDataPath + "/" + path;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://" + Application.dataPath + "/Raw/" + path;
        }
        else
        {
            return "file://" + Application.dataPath + "/StreamingAssets/" + path;
        }
    }

    public static string GetAssetsPathSuffix(string path)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return path.Replace("file:///" + Application.persistentDataPath + "/", "");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return path.Replace("file://" + Application.dataPath + "/Raw/", "");
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Cuts everything up to and including "StreamingAssets" plus the one character after
            // it, since 15 letters + 1 = 16.
            return path.Substring(path.IndexOf("StreamingAssets") + 16);
        }
        else
        {
            return path.Replace("file://" + Application.dataPath + "/StreamingAssets/", "");
        }
    }

    public static string GetStreamingAssetsPath(string path)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, streaming assets sit inside the APK, so this path needs a jar:file URL
            // with "!/assets/" rather than a plain file path.
            return "jar:file://" + Application.dataPath + "!/assets/" + path;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://" + Application.dataPath + "/Raw/" + path;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return "file://" + Application.dataPath + "/StreamingAssets/" + path;
        }
        else
        {
            return "file://" + Application.dataPath + "/StreamingAssets/" + path;
        }
    }

    public static bool IsLocalUrl(string path)
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // A path counts as local only on Windows, only once it is in persistentFiles, and only
            // while IsNewVersion says its versions match.
            return !IsNewVersion(path) && (persistentFiles.Contains(path));
        }
        else
        {
            return false;
        }
    }

    public static float GetVersion(string path)
    {
        if (fileVersion.ContainsKey(path))
        {
            return fileVersion[path];
        }

        // A path with no recorded version gets a random value between 1 and 10000, so repeated
        // calls give different results.
        return UnityEngine.Random.Range(1f, 10000f);
    }

    //加密文件
    public static byte[] Encrypt(byte[] data, byte[] key)
    {
        // XORs in place and cycles the key: with a 3-byte key, data[3] uses key[0] again. The
        // input array itself is changed and returned. Non-empty data needs a non-empty key, or
        // key[0] is out of range.
        int i = 0;
        for (int p = 0; p < data.Length; p++)
        {
            data[p] = (byte)(data[p] ^ key[i]);
            i++;
            if (i >= key.Length)
            {
                i = 0;
            }
        }
        return data;
    }

    //解密文件
    public static byte[] Decrypt(byte[] data, byte[] key)
    {
        // XOR with the same key twice restores the bytes, so decryption is the same call.
        return Encrypt(data, key);
    }

    //读取文本文件
    public static string ReadFile(string file)
    {
        if (!File.Exists(file))
        {
            return string.Empty;

        }
        return File.ReadAllText(file);
    }

    //删除文件文件
    public static void DeleteFile(string file)
    {
        // File.Delete does nothing when the file is missing, but it throws when the directory does
        // not exist.
        File.Delete(file);
    }

    //读取二进制文件
    public static byte[] ReadFileData(string file)
    {
        if (!File.Exists(file))
        {
            return null;
        }
        return File.ReadAllBytes(file);
    }

    //写文本文件
    public static void WriteFile(string filePath, string text)
    {
        // This StreamWriter constructor replaces any existing file and writes UTF-8.
        StreamWriter writer = new StreamWriter(filePath);
        writer.Write(text);
        writer.Close();
    }

    //写二进制文件
    public static void WriteFile(string filePath, byte[] buf)
    {
        // OpenOrCreate keeps the old bytes, so the truncation below stops a shorter buffer from
        // leaving the old tail behind.
        FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate);
        fileStream.SetLength(0);//清空内容
        fileStream.Write(buf, 0, buf.Length);
        fileStream.Close();
    }

    //解压zip文件
    public static byte[] UnZipData(byte[] data)
    {
        Stream stream = new MemoryStream(data);
        using (ZipInputStream inStream = new ZipInputStream(stream))
        {
            // Only the first zip entry is read. An archive with no entries gives null.
            if (inStream.GetNextEntry() != null)
            {
                using (MemoryStream outStream = new MemoryStream())
                {
                    int size = 4096;
                    byte[] buff = new byte[size];
                    while (true) { size = inStream.Read(buff, 0, size); if (size > 0) { outStream.Write(buff, 0, size); } else { break; } }
                    return outStream.ToArray();
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 是否新的版本 根据版本文件判断
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool IsNewVersion(string path)
    {
        // Returns true unless both tables hold the path with equal numbers, so a path missing from
        // either table counts as new.
        if (fileVersion.ContainsKey(path) && oldFileVersion.ContainsKey(path))
        {
            if (Util.fileVersion[path] == Util.oldFileVersion[path])
            {
                return false;
            }
        }
        return true;

    }

    public static bool WriteDownLoadedFile(string url, byte[] bytes)
    {
        if (RuntimePlatform.Android == Application.platform)
        {
            string filename = "";
            // With a query string, the query is cut off and the file name is whatever follows
            // "StreamingAssets" and one more character. Without one, any URL containing "jar" or
            // "file" is refused with false.
            if (url.IndexOf("?") != -1)
            {
                url = url.Substring(0, url.IndexOf("?"));

                filename = url.Substring(url.IndexOf("StreamingAssets") + 16);
            }
            else
            {
                if (url.IndexOf("jar") != -1 || url.IndexOf("file") != -1)
                {
                    return false;
                }
                else
                {
                    filename = GetAssetsPathSuffix(url);
                }
            }

            // Writes under persistentDataPath and creates missing directories. FileMode.Create
            // replaces any earlier copy.
            FileInfo fi = new FileInfo(Path.Combine(Application.persistentDataPath, filename));

            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            FileStream fs = new FileStream(fi.FullName, System.IO.FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();

            // Recording the path here is what lets IsLocalUrl and IsNewVersion treat this file as
            // cached.
            AddNewFilePath(filename);
            return true;
        }
        return false;
    }

    public static void AddNewFilePath(string path)
    {
        Util.persistentFiles.Add(path);

        if (Util.fileVersion.ContainsKey(path))
        {
            // The cached copy is taken to be at the current version, so IsNewVersion returns false
            // for this path afterwards.
            Util.oldFileVersion[path] = Util.fileVersion[path];
            isChange = true;
        }
    }

    static bool isChange = false;

    //写新版本文件
    public static void WriteNewVersionFile()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            try
            {
                string filetext = "";
                foreach (KeyValuePair<string, int> pair in oldFileVersion)
                {
                    // Writes one "path:version" line per entry, for example
                    // "ui/main.assetbundle:3".
                    filetext += pair.Key + ":" + pair.Value + "\n";
                }
                WriteFile(Application.dataPath + "/StreamingAssets/ver.txt", filetext);
                Debug.Log("写入版本文件成功");
            }
            catch (Exception e)
            {
                Debug.Log("写入版本文件遇到错误 : " + e.ToString());
            }
        }
    }

    public static AssetBundle GetAssetBundleFromURL(string path)
    {
        AssetBundle asset = null;
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Util.IsLocalUrl(path))
            {
            }
        }
        return asset;
    }

    public static int GetPathVersion(string path)
    {
        if (Util.fileVersion.ContainsKey(path))
        {
            return Util.fileVersion[path];
        }
        else
        {
            return 0;
        }
    }

    public static string MD5(string str)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // BitConverter gives upper-case byte pairs joined by dashes. Removing the dashes leaves
        // the 32 upper-case hex digits of the MD5 of the UTF-8 bytes.
        string res = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str)));
        res = res.Replace("-", "");
        return res;
    }

    /// <summary>
    /// 判断网络是否链接
    /// </summary>
    /// <returns></returns>
    public static bool IsNetworkConnected()
    {
        bool reslt = false;

        // Only reports whether Unity sees some network route, not whether a server can be reached.
        if (Application.internetReachability != NetworkReachability.NotReachable)
            reslt = true;

        return reslt;
    }

    //添加游戏log文件 即游戏持久化文件夹下
    public static void AddLog2File(string log)
    {
        //开启文件读写流
        FileStream fs = File.OpenWrite(Application.persistentDataPath + "/GameLogFile" + ".log");
        //将要写入文件的数据编码为字节数组
        byte[] buffer = Encoding.UTF8.GetBytes(log);
        //将文件指针移动到尾部
        fs.Position = fs.Length;
        //开始写入
        fs.Write(buffer, 0, buffer.Length);
        // No newline is added, so each log entry must carry its own line ending to stay on a
        // separate line.
        fs.Close();

    }

    //string 转unicode
    public static string StringToUnicode(string s)
    {
        char[] charbuffers = s.ToCharArray();
        byte[] buffer; StringBuilder sb = new StringBuilder();
        for (int i = 0; i < charbuffers.Length; i++)
        {
            buffer = System.Text.Encoding.Unicode.GetBytes(charbuffers[i].ToString());
            // Each UTF-16 code unit becomes "\u" plus four hex digits, high byte first: 'A' gives
            // "\u0041". A surrogate pair comes out as two groups.
            sb.Append(String.Format("\\u{0:X2}{1:X2}", buffer[1], buffer[0]));
        }
        return sb.ToString();
    }

    //unicode转string
    public static string UnicodeToString(string srcText)
    {
        string dst = "";
        string src = srcText;
        int len = srcText.Length / 6;
        for (int i = 0; i <= len - 1; i++)
        {
            string str = "";
            str = src.Substring(0, 6).Substring(2);
            src = src.Substring(6);
            byte[] bytes = new byte[2];
            // The high byte goes to index 1 because Encoding.Unicode is little-endian UTF-16.
            bytes[1] = byte.Parse(int.Parse(str.Substring(0, 2), System.Globalization.NumberStyles.HexNumber).ToString());
            bytes[0] = byte.Parse(int.Parse(str.Substring(2, 2), System.Globalization.NumberStyles.HexNumber).ToString());
            dst += Encoding.Unicode.GetString(bytes);
        }
        return dst;
    }

    public static string unicodetogb(string text)
    {
        MatchCollection mc = Regex.Matches(text, @"\\u([\w]{4})");
        string trimText = text.Replace(@"\u", "");
        char[] tempCharArray = new char[mc.Count];
        for (int i = 0; i < tempCharArray.Length; i++)
        {
            tempCharArray[i] = (char)Convert.ToInt32(trimText.Substring(i * 4, 4), 16);
        }
        return new string(tempCharArray);
    }



    //string 转 bytes
    public static byte[] String2Bytes(string value)
    {
        return Encoding.UTF8.GetBytes(value);
    }
}
