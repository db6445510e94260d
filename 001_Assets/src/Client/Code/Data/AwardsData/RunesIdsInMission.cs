/// <summary>
/// Holds exactly three rune item ids. The constructor fills every slot with NO_RUNEITEM_ID and
/// fromBytes overwrites all three from 16-bit values, so Count is always three, empty slots
/// included.
/// </summary>
public class RunesIdsInMission {
    private const byte MAX_RUNES_IN_MISSION_COUNT = 3;
    public RuneItemId[] rune_ids = new RuneItemId[MAX_RUNES_IN_MISSION_COUNT];

    public RunesIdsInMission() {
        for (byte i = 0; i < MAX_RUNES_IN_MISSION_COUNT; ++i) {
            rune_ids[i] = RuneItemId.NO_RUNEITEM_ID;
        }
    }
    
    public void fromBytes(MyBinaryReader bytes) {
        for (byte i = 0; i < MAX_RUNES_IN_MISSION_COUNT; ++i) {
            rune_ids[i] = (RuneItemId)bytes.ReadUInt16();
        }
    }

    public int Count {
        get {
            return rune_ids.Length;
        }
    }
}
