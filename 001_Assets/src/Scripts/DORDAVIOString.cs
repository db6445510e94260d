using System.IO;

/// <summary>
/// A server string as raw bytes: short length, the bytes, short 0 (the framing of MyBinaryReader.ReadString / ByteArray.writeString).
/// Descendants parse the bytes in justReadedFromBytes().
/// </summary>
public class DORDAVIOString
{
	protected byte[] bytes = new byte[0];
	protected int len;

	public void fromBytes(MyBinaryReader reader)
	{
		len = reader.ReadInt16();
		bytes = reader.ReadBytes(len);
		short trailing_zero = reader.ReadInt16();
		if (trailing_zero != 0)
		{
			throw new IOException("Number after string is not 0!");
		}
		justReadedFromBytes();
	}

	public void toBytes(ByteArray writer)
	{
		writer.writeShort((short)len);
		writer.writeBytes(bytes, 0, len);
		writer.writeShort(0);
	}

	protected virtual void justReadedFromBytes()
	{
	}
}
