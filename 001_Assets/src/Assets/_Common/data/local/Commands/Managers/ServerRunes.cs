/// <summary>
/// Sends a rune assembly request to the main server: the rune id as a 16-bit short, then the count
/// as a four-byte int.
/// </summary>
class ServerRunes
{
    //==================================================
    public static
    bool assembleRune( RuneItemId rune_item_id,
                       int cnt )
    {
        ByteArray vec = new ByteArray();
        vec.writeShort( (short)(ushort)rune_item_id );
        vec.writeInt( cnt );

        return Send.call( CommandFromClient.ASSEMBLE_RUNE, vec );
    }
}
