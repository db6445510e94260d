/// <summary>
/// Sends unit management requests to the main server. Units are addressed by an int id written
/// first, followed by the operation's argument. The two rune methods share INSERT_RUNE and the same
/// count-prefixed layout. The two buy commands carry no payload.
/// </summary>
public class ServerUnits
{
    // Запрос на перестановку юнитов
    public static bool moveUnit( int unit_user_id, UnitPos pos )
    {
        ByteArray commons_bytes = new ByteArray();

        commons_bytes.writeInt( unit_user_id );
        // The position is cast to sbyte, so its value must lie within -128 to 127.
        commons_bytes.writeSignedByte( (sbyte)pos );

        return Send.call( CommandFromClient.MOVE_UNIT, commons_bytes );
    }


    //========================================================
    public static bool getUnitInfo( BigUid owner_uid, int unit_id )
    {
        ByteArray commons_bytes = new ByteArray();

        // The owner's uid writes its own bytes first; the int unit id follows them.
        owner_uid.toBytes( commons_bytes );
        commons_bytes.writeInt( unit_id );

        return Send.call( CommandFromClient.GET_UNIT_INFO, commons_bytes );
    }


    //========================================================
    // Повышает навык юнита
    public static bool incUnitSkill( int unit_user_id, SkillItemId skill_item_id )
    {
        ByteArray commons_bytes = new ByteArray();

        commons_bytes.writeInt( unit_user_id );
        // The skill id is narrowed through int to a two-byte short after the unit id.
        commons_bytes.writeShort( (short)(int)skill_item_id );

        return Send.call( CommandFromClient.INC_UNIT_SKILL, commons_bytes );
    }


    //========================================================
    public static bool insertRune( int unit_user_id,
                                   byte runeset_idx )
    {
        ByteArray commons_bytes = new ByteArray();

        commons_bytes.writeInt( unit_user_id );
        
        // A fixed count of 1 makes this the one-element form of the insertRunes layout.
        commons_bytes.writeByte( 1 );  // runesets_array.Length

        commons_bytes.writeByte( runeset_idx ); 

        return Send.call( CommandFromClient.INSERT_RUNE, commons_bytes );
    }


    //========================================================
    public static
    bool insertRunes( int unit_user_id, System.Collections.Generic.List <byte> runeset_idxs )
    {
        ByteArray commons_bytes = new ByteArray();

        commons_bytes.writeInt( unit_user_id );
        // The count byte comes before the indices. Example: indices [2, 5] give unit id, then 2,
        // then the bytes 2 and 5.
        commons_bytes.writeByte( (byte)runeset_idxs.Count );  // runesets_array.Length
        
        foreach (byte runeset_idx in runeset_idxs)
            commons_bytes.writeByte( runeset_idx ); 

        return Send.call( CommandFromClient.INSERT_RUNE, commons_bytes );
    }


    //========================================================
    // Заливаем опыт в конкретный юнит
    public static bool upParamsBySoul( int unit_user_id, byte stats_type )
    {
        ByteArray commons_bytes = new ByteArray();
        commons_bytes.writeInt( unit_user_id );
        // Five bytes in all: the int unit id, then stats_type as one byte.
        commons_bytes.writeByte( stats_type );
        return Send.call( CommandFromClient.UP_PARAMS_BY_SOUL, commons_bytes );
    }


    //========================================================
    public static
    bool usePotionToUnit( int unit_user_id, byte potion_type )
    {
        ByteArray commons_bytes = new ByteArray();
        commons_bytes.writeInt( unit_user_id );
        // Same five-byte layout as upParamsBySoul, with potion_type in the last byte.
        commons_bytes.writeByte( potion_type );
        return Send.call( CommandFromClient.USE_POTION_TO_UNIT, commons_bytes );
    }


    //========================================================
    public static bool colorLevelUp( int unit_user_id )
    {
        ByteArray commons_bytes = new ByteArray();
        // Only the unit id is sent.
        commons_bytes.writeInt( unit_user_id );
        return Send.call( CommandFromClient.COLOR_LEVEL_UP, commons_bytes );
    }


    //========================================================
    public static
    bool buyEnergyForUnits()
    {
        // No payload.
        return Send.call_nodata( CommandFromClient.UNIT_ENERGY_BUY, 0 );
    }


    //========================================================
    public static
    bool buySkillPoints()
    {
        // Сервер возьмет сам цену из таблицы 
        return Send.call_nodata( CommandFromClient.UNIT_SKILL_POINTS_BUY, 0 );
    }
}
