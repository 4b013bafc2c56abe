/*
 * Provides the overridable byte-processing steps that the network layer reaches through NetUtil: a
 * repeating-key XOR transform, GZip compression and decompression, protobuf hooks and WWW
 * creation. The XOR and GZip steps are complete here. The protobuf methods only log an error, so a
 * subclass must override them and be assigned to NetUtil.serizlizeObj before messages are parsed.
 */
using UnityEngine;
using System;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;

public class BaseSerialize 
{
    static byte[] keys1 = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05 };
    static byte[] keys2 = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05 };

    private byte getKey1(int index)
    {
        return keys1[index % keys1.Length];
    }

    private byte getKey2(int index)
    {
        return keys2[index % keys2.Length];
    }

    /// <summary>
    /// 解密编码
    /// </summary>
    public virtual byte[] decryption(byte[] bts)
    {
        // Byte i is XORed with keys1[i % keys1.Length], so the key repeats every keys1.Length
        // bytes; the caller's array is changed in place and that same array is returned.
        for (int i = 0; i < bts.Length; i++)
        {
            byte key = getKey1(i);
            bts[i] = (byte)(bts[i] ^ key);
        }
        return bts;
    }

    /// <summary>
    /// 加密编码
    /// </summary>
    public virtual byte[] encryption(byte[] bts)
    {
        // Same transform as decryption; because XOR is its own inverse, running either method
        // twice over an array restores the original bytes.
        for (int i = 0; i < bts.Length; i++)
        {
            byte key = getKey1(i);
            bts[i] = (byte)(bts[i] ^ key);
        }
        return bts;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    public virtual T DeSerializeProtobuf<T>(Byte[] data)
    {
        // The base version logs and returns default(T), which is null for reference types, so
        // callers get null unless a subclass overrides this.
        Loger.LogError("NOT OVERRIDE FUNC BaseSerialize.DeSerializeProtobuf");
        return default(T);
    }

    /// <summary>
    /// 序列化
    /// </summary>
    public virtual byte[] SerializeProtobuf(System.Object ex)
    {
        Loger.LogError("NOT OVERRIDE FUNC BaseSerialize.SerializeProtobuf");
        return null;
    }

    /// <summary>
    /// 使用GZip压缩
    /// </summary>
    public virtual byte[] comp(byte[] data)
    {
        // Closing the GZip stream writes its remaining output into ms before ToArray reads it;
        // reading ms earlier would give truncated output.
        MemoryStream ms = new MemoryStream();
        GZipOutputStream gpStream = new GZipOutputStream(ms);
        gpStream.Write(data, 0, data.Length);
        gpStream.Close();
        return ms.ToArray();
    }
    /// <summary>
    /// GZip解压
    /// </summary>
    public virtual byte[] uncomp(byte[] data, int len)
    { 
        GZipInputStream gzi = new GZipInputStream(new MemoryStream(data));

        // With a known length, reading stops once len bytes are filled or the stream ends; if the
        // data decompresses to fewer bytes, the tail of buff stays zero, and bytes beyond len are
        // never read.
        if (len != 0)
        {
            byte[] buff = new byte[len];
            int offset = 0;
            int count = 0;
            while (offset < len && (count = gzi.Read(buff, offset, len - offset)) > 0)
            {
                offset += count;
            }
            return buff;
        }
        else
        {
            // A len of 0 means the size is unknown: decompress in 4096-byte chunks into a growing
            // stream until Read returns 0.
            MemoryStream re = new MemoryStream();
            int count = 0;
            byte[] buff1 = new byte[4096];
            while ((count = gzi.Read(buff1, 0, buff1.Length)) != 0)
            {
                re.Write(buff1, 0, count);
            }

            return re.ToArray();

        }


    }

    /// <summary>
    /// NetUtil.GetWWW routes through here, so a subclass can change how a path becomes a WWW
    /// request.
    /// </summary>
    public virtual WWW GetWWW(string path)
    {
        return new WWW(path);
    }

}
