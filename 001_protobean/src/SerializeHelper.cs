/*
 * Moves byte arrays and protobuf-encoded objects between memory and files, and converts objects to
 * and from XML strings with XmlSerializer. Protobuf encoding and decoding are handed to NetUtil,
 * so this class deals only with the file side. It creates missing directories on write and returns
 * null or default(T) when a file to be read does not exist.
 */
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System.IO;

public static class SerializeHelper
{
    /// <summary>
    /// 读取文件中所有字节
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static byte[] ReadFile(string filePath)
    {
        if (File.Exists(filePath) == false)
        {
            return null;
        }

        var fr = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        if (fr == null)
        {
            return null;
        }

        // The whole file is read with one Read call into a buffer sized to the file's length.
        var bytes = new byte[fr.Length];
        fr.Read(bytes, 0, (int)fr.Length);
        fr.Close();
        return bytes;
    }

    /// <summary>
    /// 写字节到文件
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public static bool WriteFile(string filePath, byte[] bytes)
    {
        //判断文件夹是否存在
        FileInfo file = new FileInfo(filePath);
        if (!file.Directory.Exists)
        {
            file.Directory.Create();
        }
        var fr = File.Open(filePath, FileMode.Create);
        if (fr == null)
        {
            return false;
        }

        // FileMode.Create has already created or truncated the file, so an empty array leaves no
        // file behind, and the method still returns true.
        if (bytes.Length == 0) // 不可存储空文件
        {
            fr.Close();

            File.Delete(filePath);
        }
        else
        {
            fr.Write(bytes, 0, bytes.Length);
            fr.Flush();
            fr.Close();
        }
        return true;
    }

    /// <summary>
    /// 把整个对象集合序列化成文件
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static bool SerializeProtobuf(string filePath, object obj)
    {
        //判断文件夹是否存在
        FileInfo file = new FileInfo(filePath);
        if (!file.Directory.Exists)
        {
            file.Directory.Create();
        }

        //打开文件
        var fr = File.Open(filePath, FileMode.Create);
        if (fr == null)
        {
            return false;
        }

        // The same empty-result rule as WriteFile applies: an object that serializes to zero bytes
        // deletes the target file.
        byte[] bytes = NetUtil.SerializeProtobuf(obj);

        if (bytes.Length == 0)
        {
            fr.Close();

            File.Delete(filePath);
        }
        else
        {
            fr.Write(bytes, 0, bytes.Length);
            fr.Flush();
            fr.Close();
        }

        return true;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static T DeSerializeProtobuf<T>(string filePath)
    {
        // A missing file returns default(T), which is null for reference types, without reaching
        // NetUtil.
        if (File.Exists(filePath) == false) return default(T);

        var fr = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        if (fr == null)
        {
            return default(T);
        }
        byte[] bytes = new byte[fr.Length];
        fr.Read(bytes, 0, (int)fr.Length);
        fr.Close();
        return NetUtil.DeSerializeProtobuf<T>(bytes);
    }

    #region 序列化 反序列化 xml

    public static string obj2xml<T>(T o)
    {
        XmlSerializer xml = new XmlSerializer(typeof(T));
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        xml.Serialize(stream, o);
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    public static T xml2obj<T>(string xml)
    {
        XmlSerializer xml2 = new XmlSerializer(typeof(T));
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        byte[] xmlBytes = System.Text.Encoding.UTF8.GetBytes(xml);
        stream.Write(xmlBytes, 0, xmlBytes.Length);
        // Rewinding is needed because the write left the position at the end, where deserializing
        // would find nothing.
        stream.Position = 0;
        XmlReaderSettings settings = new XmlReaderSettings();
        // With DTDs prohibited, input that contains a DOCTYPE makes the reader throw, and the null
        // resolver keeps it from fetching any external resource.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return (T)xml2.Deserialize(XmlReader.Create(stream, settings));
    }

    #endregion


}
