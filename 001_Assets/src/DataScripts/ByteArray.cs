/*
 * Builds a binary message in an in-memory stream through a BinaryWriter. Each write method appends
 * its value's little-endian encoding at the writer's current position. Callers take the finished
 * bytes from memoryStream(). clear() truncates the stream so later writes start again from the
 * beginning, and size reports the current length in bytes.
 */
using System.IO;
using System.Text;

public class ByteArray
{
    private MemoryStream     ms      = null;
    private BinaryWriter     writer  = null;

    public ByteArray()
    {
        ms = new MemoryStream();
        writer = new BinaryWriter(ms);
    }

    public void clear()
    {
        ms.SetLength(0);
    }
    public int size
    {
        get{ return (int)ms.Length; }
    }

    public MemoryStream memoryStream()
    {
        return ms;
    }

    public void writeByte(byte val)
    {
        writer.Write(val);
    }
    public void writeSignedByte(sbyte val)
    {
        writer.Write(val);
    }
    public void writeShort(short val)
    {
        writer.Write(val);
    }
    public void writeUnsignedShort(ushort val)
    {
        writer.Write(val);
    }
    public void writeInt(int val)
    {
        writer.Write(val);
    }
    public void writeUnsignedInt(uint val)
    {
        writer.Write(val);
    }
    public void writeLong(long val)
    {
        writer.Write(val);
    }
    public void writeUnsignedLong(ulong val)
    {
        writer.Write(val);
    }
    public void writeFloat(float val)
    {
        writer.Write(val);
    }
    public void writeBytes(byte[] bytes, int index, int count)
    {
        writer.Write(bytes, index, count);
    }

    public void writeBool(bool val)
    {
        writer.Write(val);
    }
    public void writeString(string s)
    {
        // A null string throws here before anything is written.
        byte[] bytes = Encoding.UTF8.GetBytes(s);
        // The length prefix counts UTF-8 bytes, not characters. Byte counts above 32767 wrap when
        // cast to short.
        writeShort((short)bytes.Length);
        writer.Write(bytes, 0, bytes.Length);
        // The stream holds a 16-bit length, the bytes, then a 16-bit zero. For "abc" that is 03
        // 00, 61 62 63, 00 00, seven bytes in all.
        writeShort(0);
    }

    private void writeUTF(string s)
    {
        writer.Write(s);
    }
}
