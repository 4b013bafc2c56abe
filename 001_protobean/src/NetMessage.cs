/*
 * Holds one received message's header fields and payload; ParseData decodes the payload through
 * NetUtil's serializer.
 */
using System;

public class NetMessage
{
    public int cmdId { get; set;}

    public int appID { get; set;}

    public int versionID { get; set;}

    public int checkCode { get; set;}

    public Byte[] data{ get; set; }

    public T ParseData<T>()
    {
        return NetUtil.DeSerializeProtobuf<T>(data);
    }
}
