/// <summary>
/// Serializes a CheatInfo into a CHEAT command: the type as one byte, then an unsigned long and two
/// ints, sent through Send.call.
/// </summary>
public static class ServerCheats
{
    public static void newCheatMessage(CheatInfo cheat_info)
    {
        ByteArray msg = new ByteArray();
        msg.writeByte((byte)cheat_info.cheat_type);
        msg.writeUnsignedLong(cheat_info.params_0);
        msg.writeInt(cheat_info.params_1);
        msg.writeInt(cheat_info.params_2);
        Send.call(CommandFromClient.CHEAT, msg, (ushort)0);
    }
}

public struct CheatInfo
{
    public CheatId cheat_type;
    public ulong params_0;
    public int params_1;
    public int params_2;

    /// <summary>
    /// Defaults: no command, 0, and -1 for both int parameters.
    /// </summary>
    public CheatInfo(CheatId cheat_type = CheatId.CHEAT_NO_COMMAND, ulong params_0 = 0, int params_1 = -1, int params_2 = -1)
    {
        this.cheat_type = cheat_type;
        this.params_0 = params_0;
        this.params_1 = params_1;
        this.params_2 = params_2;
    }
}
