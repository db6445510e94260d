/// <summary>
/// Sends battle actions to the battle server. Every method goes through Send's
/// BattleCommandFromClient overloads, which target ServerKind.BATTLE, not the main server. Payloads
/// are fixed layouts of bytes, shorts and ints, or no payload at all. The handshake is the only
/// call here that passes force = true, which skips Send's repeat-send check; every other method
/// here leaves force false.
/// </summary>
public class ServerBattle
{
    public static bool sendClientIsReadyForBattle( int battle_id )
    {
        Dbg.logFormat( "ServerBattle.sendClientIsReadyForBattle( battle_id {0} )", battle_id );

        ByteArray vec = new ByteArray();
        // battle_id is the whole payload, written as a four-byte int.
        vec.writeInt( battle_id );

        return Send.call( BattleCommandFromClient.CLIENT_IS_READY_FOR_BATTLE, vec );
    }


    public static bool sendBattleServerHandshake()
    {
        Dbg.logFormat( "ServerBattle.sendBattleServerHandshake()   GlobalCache.viewer_id {0}", GlobalCache.viewer_id );

        ByteArray commons_bytes = new ByteArray();
        // The viewer id writes its own bytes into the buffer, so its wire size is set by its
        // toBytes.
        GlobalCache.viewer_id.toBytes( commons_bytes );

        // force makes Send.call skip checkLastTimeSend and is also passed on to QSockFactory.call.
        bool is_force = true;

        // flags is 0, so the command id sent is not OR-ed with any flag bits.
        return Send.call( BattleCommandFromClient.BATTLE_SERVER_HANDSHAKE, commons_bytes, 0, is_force );
    }


    //========================================================
    public static bool hitAnimationEnded( ushort hit_idx )
    {
        ByteArray vec = new ByteArray();
        // The index is written unsigned, so values 0 to 65535 fit in its two bytes.
        vec.writeUnsignedShort( hit_idx );

        return Send.call( BattleCommandFromClient.HIT_ANIMATION_ENDED, vec );
    }


    //========================================================
    public static
    bool makeHit( byte target_idx )
    {
        Dbg.logFormat( "ServerBattle.makeHit( target_idx {0} )", target_idx );

        ByteArray vec = new ByteArray();
        vec.writeByte( target_idx );

        return Send.call( BattleCommandFromClient.MAKE_HIT, vec );
    }


    //========================================================
    public static
    bool useSkill( byte target_idx, SkillItemId skill_id )
    {
        ByteArray vec = new ByteArray();
        vec.writeByte( target_idx );
        // Three bytes in all: the target index byte, then the skill id narrowed through int to a
        // two-byte short.
        vec.writeShort( (short)(int)skill_id );

        return Send.call( BattleCommandFromClient.DO_SKILL, vec );
    }


    //========================================================
    public static
    bool setAutobattle( bool is_checked )
    {
        ByteArray vec = new ByteArray();
        // The checkbox state is encoded by hand as 1 or 0 in one byte; setPause uses the same
        // encoding.
        vec.writeByte( (byte)(is_checked ? 1 : 0) );

        return Send.call( BattleCommandFromClient.AUTOBATTLE_REQUEST, vec );
    }


    //========================================================
    public static
    bool setPause( bool is_checked )
    {
        ByteArray vec = new ByteArray();
        vec.writeByte( (byte)(is_checked ? 1 : 0) );

        return Send.call( BattleCommandFromClient.PAUSE_REQUEST, vec );
    }


    //========================================================
    public static
    bool doFastBattle()
    {
        return Send.call_nodata( BattleCommandFromClient.DO_FAST_BATTLE, 0 );
    }


    //========================================================
    public static
    bool doFastWinDev( bool is_first_tutorial_battles, int state )
    {
        ByteArray vec = new ByteArray();
        // The tutorial flag is written with writeBool, not with the manual 1/0 byte used in
        // setAutobattle, and the int state follows it.
        vec.writeBool( is_first_tutorial_battles );
        vec.writeInt( state );
        return Send.call( BattleCommandFromClient.DO_FAST_WIN_DEV, vec );
    }


    //========================================================
    public static
    bool doSurrender()
    {
        return Send.call_nodata( BattleCommandFromClient.DO_SURRENDER, 0 );
    }


    //========================================================
    public static
    bool doEscape()
    {
        return Send.call_nodata( BattleCommandFromClient.DO_ESCAPE, 0 );
    }


    //========================================================
    public static
    bool tutorialMakeCurUnitHit()
    {
        return Send.call_nodata( BattleCommandFromClient.TUTORIAL_MAKE_CURRENT_UNIT_HIT, 0 );
    }


    //========================================================
    public static
    bool tutorialUseCurUnitSkill( bool first_skill )
    {
        ByteArray vec = new ByteArray();
        // true is sent as 1 and false as 0.
        vec.writeByte( (byte)(first_skill ? 1 : 0) );

        return Send.call( BattleCommandFromClient.TUTORIAL_USE_CURRENT_UNIT_SKILL, vec );
    }


    //========================================================
    public static
    bool terminateTutorialBattle()
    {
        return Send.call_nodata( BattleCommandFromClient.TUTORIAL_TERMINATE_BATTLE, 0 );
    }
}
