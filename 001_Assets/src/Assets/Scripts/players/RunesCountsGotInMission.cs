/// <summary>
/// Fixed array of three rune counts, each read in order as a ushort. Count is always 3, whatever
/// the mission defines.
/// </summary>
public class RunesCountsGotInMission {

	private const byte MAX_RUNES_IN_MISSION_COUNT = 3;

	public ushort[] counts = new ushort[MAX_RUNES_IN_MISSION_COUNT];

	public RunesCountsGotInMission() {
		for (byte ri=0; ri < MAX_RUNES_IN_MISSION_COUNT; ri++) {
			this.counts[ri] = 0;
		}
	}

	public void fromBytes(MyBinaryReader bytes) {
		for (byte ri=0; ri < MAX_RUNES_IN_MISSION_COUNT; ri++) {
			this.counts[ri] = bytes.ReadUInt16();
		}
	}

	public int Count { get{ return this.counts.Length; } }
}
