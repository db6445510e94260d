/// <summary>
/// Sends mission-map requests to the main server. Most payloads start with a map id byte and a
/// mission id byte. A mission start and a raid differ in the third byte: 0 for a start, only the
/// high bit set for a raid. The raid adds a fourth byte, the raid count.
/// </summary>
public class ServerMissions
{
    /// <summary>
    /// A public constructor exists, but every method is static and needs no instance.
    /// </summary>
    public ServerMissions() {}


    //========================================================
    public static
    bool startMissionBattle   ( byte map_id, byte mis_id )
    {
        ByteArray vec = new ByteArray();
        vec.writeByte( map_id );
        vec.writeByte( mis_id );
        // The third byte is 0 here, where raidMissionBattle sends 0b_1000_0000 in the same
        // position.
        vec.writeByte( 0 );

        return Send.call( CommandFromClient.START_MISSION, vec );
    }


    //========================================================
    public static
    bool raidMissionBattle   ( byte map_id, byte mission_id, byte raid_count )
    {
        ByteArray vec = new ByteArray();
        vec.writeByte( map_id );
        vec.writeByte( mission_id );
        // Only the top bit is set, 128 as an unsigned byte. raid_count follows it as a fourth
        // byte, making the payload four bytes against three for startMissionBattle.
        vec.writeByte( 0b_1000_0000 );
        vec.writeByte( raid_count );

        return Send.call( CommandFromClient.RAID_MISSION, vec );
    }


    //========================================================
    // Отправляет запрос серверу: Кликнули сердечком - открыть миссию с портальчиками
    public static
    bool openPortalMissionDlg   ( byte map_id, byte mission_id )
    {
        ByteArray vec = new ByteArray();
        vec.writeByte( map_id );
        vec.writeByte( mission_id );
        // Two bytes, map then mission; openTaskMission and getTaskMissionAward send the same
        // layout under other commands.
        return Send.call( CommandFromClient.PORTAL_GIRL_CLICK_MISSION, vec );
    }


    //========================================================
    public static
    bool getTaskMissionAward   ( byte map_id, byte mission_id )
    {
        ByteArray vec = new ByteArray();
        vec.writeByte( map_id );
        vec.writeByte( mission_id );
        return Send.call( CommandFromClient.GET_TASK_MISSION_AWARD, vec );
    }


    //========================================================
    public static
    bool getAwardMapPassed   ( byte map_id, byte for_stars )
    {
        ByteArray vec = new ByteArray();
        vec.writeByte( map_id );
        // The second byte is for_stars instead of a mission id; the map id still leads.
        vec.writeByte( for_stars );

        return Send.call( CommandFromClient.GET_AWARD_MAP_PASSED, vec );
    }


    //========================================================
    // Отправляет запрос серверу: Открыть задачу миссии
    public static
    bool openTaskMission  ( byte map_id, byte mission_id )
    {
        ByteArray vec = new ByteArray();

        vec.writeByte( map_id );
        vec.writeByte( mission_id );

        return Send.call( CommandFromClient.OPEN_TASK_MISSION, vec );
    }
}
