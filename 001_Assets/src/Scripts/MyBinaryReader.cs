/*
 * Wraps a BinaryReader over a stream to read little-endian primitives, length-prefixed UTF-8
 * strings and BigUid values. It adds a one-slot peek: a Peek call reads a value and parks it, and
 * the matching Read later returns it without touching the stream. Every primitive read goes
 * through readType. Once enableActionsStoring has been called, readType records each value read;
 * on a failed read it dumps that history newest first and replaces the error. logBytesDbg consumes
 * up to 1000 bytes from the current position and logs them as hex and as characters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class MyBinaryReader
{
    private readonly BinaryReader binary_reader;
    private readonly List<ReadAction> read_actions = new List<ReadAction>();

    /// <summary>
    /// Peek slots: at most one has_first flag is set at a time, because every Peek refuses to run
    /// while any is set. A parked value comes back only through the matching Read, though
    /// ReadBigUid also takes a parked byte through ReadByte; any other Read in between reads the
    /// bytes after the parked value.
    /// </summary>
    private int first_int32; private BigUid first_uid; private byte first_byte;
    private bool has_first_int32; private bool has_first_uid; private bool has_first_byte;

    /// <summary>
    /// Off by default. Once set it stays on for this reader, and every readType result and failure
    /// is appended to read_actions.
    /// </summary>
    private bool is_actions_storing_enabled;

    public MyBinaryReader(Stream input)
    {
        binary_reader = new BinaryReader(input);
    }

    /// <summary>
    /// Total stream length cast to int, not the bytes left after Position.
    /// </summary>
    private int length
    {
        get { return (int)binary_reader.BaseStream.Length; }
    }

    // debug

    private void logAllActions()
    {
        Dbg.logErr("MyBinaryReader.logAllActions() start");
        // Walks the list backwards so the failing read, appended last by failAct, is printed
        // first.
        for (int i = read_actions.Count - 1; i >= 0; i--)
        {
            read_actions[i].logAction();
        }
        Dbg.logErr("MyBinaryReader.logAllActions() end");
    }

    private char byteToHex(byte k)
    {
        // Maps a nibble 0..15 to '0'..'9' or 'A'..'F'; e.g. 12 gives 65 + 2, which is 'C'.
        return k <= 9 ? (char)(48 + k) : (char)(65 + (k - 10));
    }

    public string logBytesDbg()
    {
        const int REASONABLE_LENGTH = 1000;

        // Uses the whole stream length, so from a non-zero Position ReadBytes may return fewer
        // bytes; buffer.Length is what actually gets printed. The read advances Position and, with
        // action storing on, is itself recorded.
        int len = Math.Min(REASONABLE_LENGTH, length);

        byte[] buffer = ReadBytes(len);

        Dbg.logFormat("logBytesDbg()   length {0}   b.Length {1}", length, buffer.Length);

        const string delim = " ";
        string s = string.Empty;
        string t = string.Empty;
        for (int i = 0; i < buffer.Length; i++)
        {
            byte a = buffer[i];

            // Splits the byte into its high and low nibble; 0x3C becomes 3 and 12 and is printed
            // as "3C ".
            byte b = (byte)(a >> 4);
            byte c = (byte)(a & 15);

            s += byteToHex(b);
            s += byteToHex(c);
            s += delim;

            // Each raw byte is appended as one character; this text is what callers such as Token
            // pass on to their error sender.
            t += (char)a;
        }

        Dbg.log(s, true);
        Dbg.log("=============================================================================================", true);
        Dbg.log(t, true);
        Dbg.log("=============================================================================================\n", true);

        return t;
    }

    // private

    private void addAct(object obj)
    {
        read_actions.Add(new ReadAction(obj, true));
    }

    private void failAct<T>()
    {
        // Records the type that could not be read, then prints the whole history.
        read_actions.Add(new ReadAction(typeof(T)));
        logAllActions();
    }

    // public

    public void resetLogs()
    {
        // Clears the history only; action storing stays enabled.
        read_actions.Clear();
    }

    public void enableActionsStoring()
    {
        is_actions_storing_enabled = true;
    }

    /// <summary>
    /// Dispatches on T to the matching BinaryReader call, and byte[] needs its count in opts[0].
    /// Any other T leaves obj null and raises "Unknown read type", which goes through the same
    /// catch as a stream error.
    /// </summary>
    private T readType<T>(params object[] opts)
    {
        try
        {
            object obj = null;

            if (typeof(T) == typeof(Int16)) obj = binary_reader.ReadInt16();
            else if (typeof(T) == typeof(UInt16)) obj = binary_reader.ReadUInt16();
            else if (typeof(T) == typeof(byte)) obj = binary_reader.ReadByte();
            else if (typeof(T) == typeof(int)) obj = binary_reader.ReadInt32();
            else if (typeof(T) == typeof(uint)) obj = binary_reader.ReadUInt32();
            else if (typeof(T) == typeof(UInt64)) obj = binary_reader.ReadUInt64();
            else if (typeof(T) == typeof(Int64)) obj = binary_reader.ReadInt64();
            else if (typeof(T) == typeof(float)) obj = binary_reader.ReadSingle();
            else if (typeof(T) == typeof(byte[])) obj = binary_reader.ReadBytes((int)opts[0]);
            else if (typeof(T) == typeof(sbyte)) obj = binary_reader.ReadSByte();
            else if (typeof(T) == typeof(char)) obj = binary_reader.ReadChar();
            else if (typeof(T) == typeof(double)) obj = binary_reader.ReadDouble();
            else if (typeof(T) == typeof(bool)) obj = binary_reader.ReadBoolean();
            else if (typeof(T) == typeof(string)) obj = binary_reader.ReadString();

            if (obj == null)
            {
                throw new Exception("MyBinaryReader: Unknown read type!");
            }

            if (is_actions_storing_enabled)
            {
                addAct(obj);
            }

            return (T)obj;
        }
        catch (Exception e)
        {
            // With storing on, the history is printed and a plain Exception replaces the original,
            // e.g. an EndOfStreamException. With storing off, the original exception is thrown
            // again.
            if (is_actions_storing_enabled)
            {
                failAct<T>();
                throw new Exception("MyBinaryReader: Acts print finished.");
            }
            throw e;
        }
    }

    public BigUid PeekBigUid()
    {
        // Refused while any value is already parked; returns null without reading anything.
        if (has_first_uid || has_first_int32 || has_first_byte)
        {
            Dbg.logErr("MyBinaryReader.PeekBigUid()   (has_first_uid || has_first_int32 || has_first_byte)  already TRUE");
            return null;
        }

        // The flag is set before reading, because privateReadBigUid stores its result in
        // first_uid, which ReadBigUid hands back later.
        has_first_uid = true;

        return privateReadBigUid();
    }

    public BigUid ReadBigUid()
    {
        if (has_first_uid)
        {
            has_first_uid = false;
            return first_uid;
        }

        return privateReadBigUid();
    }

    private BigUid privateReadBigUid()
    {
        // A BigUid takes 9 bytes: one byte, then a UInt64, passed as (u, x). ReadByte here takes a
        // byte parked by PeekByte, so PeekByte followed by ReadBigUid starts the uid at the peeked
        // byte.
        byte x = ReadByte();
        ulong u = ReadUInt64();

        // Overwritten on every uid read, whether peeked or not.
        first_uid = new BigUid(u, x);

        return first_uid;
    }

    public int PeekInt32()
    {
        if (has_first_uid || has_first_int32 || has_first_byte)
        {
            Dbg.logErr("MyBinaryReader.PeekInt32()   (has_first_uid || has_first_int32 || has_first_byte)  already TRUE");
            // Returns -1 without reading when a value is already parked.
            return -1;
        }

        first_int32 = ReadInt32();
        has_first_int32 = true;

        return first_int32;
    }

    public byte PeekByte()
    {
        if (has_first_uid || has_first_int32 || has_first_byte)
        {
            Dbg.logErr("MyBinaryReader.PeekByte()   (has_first_uid || has_first_int32 || has_first_byte)  already TRUE");
            // Returns 0xFF without reading when a slot is occupied.
            return 0xFF;
        }

        first_byte = ReadByte();
        has_first_byte = true;

        return first_byte;
    }

    public byte ReadByte()
    {
        // A byte parked by PeekByte is returned once and the slot is freed.
        if (has_first_byte)
        {
            has_first_byte = false;
            return first_byte;
        }

        return readType<byte>();
    }

    public int ReadInt32()
    {
        if (has_first_int32)
        {
            has_first_int32 = false;
            return first_int32;
        }

        return readType<int>();
    }

    public string ReadString()
    {
        // Strings are framed as an Int16 byte count, the UTF-8 bytes, then an Int16 that must be
        // 0. E.g. 03 00 61 62 63 00 00 yields "abc" and consumes 7 bytes.
        short len = ReadInt16();
        byte[] bytes = ReadBytes(len);
        var s = Encoding.UTF8.GetString(bytes);
        len = ReadInt16(); // trailing zero
        if (len != 0)
        {
            // Thrown directly rather than through readType, so it stays an IOException even when
            // action storing is on.
            throw new IOException("Number after string is not 0!");
        }

        return s;
    }

    public sbyte ReadSByte()
    {
        return readType<sbyte>();
    }

    public UInt64 ReadUInt64()
    {
        return readType<UInt64>();
    }

    public UInt16 ReadUInt16()
    {
        return readType<UInt16>();
    }

    public uint ReadUInt32()
    {
        return readType<uint>();
    }

    public byte[] ReadBytes(int len)
    {
        // A count of 0 gives an empty array.
        return readType<byte[]>(len);
    }

    public Int16 ReadInt16()
    {
        return readType<Int16>();
    }

    public float ReadSingle()
    {
        return readType<float>();
    }

    public bool ReadBoolean()
    {
        return readType<bool>();
    }
}
