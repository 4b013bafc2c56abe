/*
 * Serializes and deserializes objects with protobuf-net's ProtoBuf.Serializer over memory streams.
 * It passes decryption and uncomp straight to BaseSerialize, and it builds WWW requests for
 * .unity3d files under the path NetUtil.GetStreamingPath returns.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MySerialize : BaseSerialize
{
	public override byte[] SerializeProtobuf (object ex)
	{
		MemoryStream memStream = new MemoryStream ();
		// A null object yields null rather than an empty array.
		if (ex != null) {
			ProtoBuf.Serializer.Serialize (memStream, ex);
			return memStream.ToArray ();
		} else {
			return null;
		}
	}

	public override T DeSerializeProtobuf<T> (byte[] data)
	{
		// The stream wraps data directly and is disposed once deserializing returns.
		using (MemoryStream memStream = new MemoryStream(data)) {
			return ProtoBuf.Serializer.Deserialize<T>(memStream);
		}
	}

	public override byte[] decryption (byte[] bts)
	{
		byte[] buffer = base.decryption (bts);

		return buffer ;
	}

	private void __unuse()
	{
		byte[] data = null;
		this.DeSerializeProtobuf<float> (data);
		this.DeSerializeProtobuf<int> (data);
		this.DeSerializeProtobuf<string> (data);
		this.DeSerializeProtobuf<List<int>> (data);
		this.DeSerializeProtobuf<List<string>> (data);
		this.DeSerializeProtobuf<Dictionary<int, int>> (data);
		this.DeSerializeProtobuf<Dictionary<int, string>> (data);
		this.DeSerializeProtobuf<Dictionary<string, int>> (data);
		this.DeSerializeProtobuf<Dictionary<string, string>> (data);
	}

	public override byte[] uncomp (byte[] data, int len)
	{
		return base.uncomp (data, len);
	}

	public override WWW GetWWW (string path)
	{
		// The path is given without an extension; .unity3d is appended before NetUtil resolves the
		// location, and the resolved url is logged as a warning.
		string url = NetUtil.GetStreamingPath (path + ".unity3d");
		Loger.Warn ("load path:" + url);
		return new WWW (url);
	}
}
