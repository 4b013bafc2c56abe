
namespace Bytes
{
    /// <summary>
    /// Shorts to and from bytes in network (big-endian) order, the order of the socket frames.
    /// </summary>
    public class BytesUtil
    {
        public static byte[] Short2Byte(short value)
        {
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        public static short Byte2Short(byte[] bytes)
        {
            return (short)((bytes[0] << 8) | bytes[1]);
        }
    }
}
