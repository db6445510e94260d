/**
 * Keeps right info about the list of attacks of opponents.
 */
public class WonYouList {
	
	private const byte MAX_WYL_COUNT = 8;

	public byte wyo_cnt;
	public byte reflected_attacks;

	public WonYouOne[] wyo = new WonYouOne[MAX_WYL_COUNT];

	public WonYouList() {
	}

	public void fromBytes(MyBinaryReader bytes) {
		// Exactly 8 entries are always read, whatever wyo_cnt says. Slots are created on first use
		// and reused after that.
		wyo_cnt = bytes.ReadByte();
		for(byte i = 0; i < MAX_WYL_COUNT; i++) {
			if(wyo[i] == null){
				wyo[i] = new WonYouOne();
			}
			wyo[i].fromBytes(bytes);
		}
		// The reflected-attack count follows the eight entries in the stream.
		reflected_attacks = bytes.ReadByte();
	}

	public void parseReflectedAttacks(MyBinaryReader bytes){
		reflected_attacks = bytes.ReadByte();
	}

	public byte reflectedAttackReward {
		get {
			return reflected_attacks;
		}
	}

	public void resetReflectedAttacks() {
		reflected_attacks = 0;
	}

	public void parseWonYouCount(MyBinaryReader bytes){
		wyo_cnt = bytes.ReadByte();
	}

	public void clearWonYouList(){
		// Only the count is zeroed; the entries stay in the array.
		wyo_cnt = 0;
	}

	public bool checkArenaOfflineChanged() {
		// True when there is a reflected attack or an opponent win to show.
		return reflected_attacks > 0 || wyo_cnt > 0;
	}
}

public class WonYouOne {
	public BigUid uid;
	public string name = string.Empty;
	public int from_place;
	public ulong battle_end_time;

	public WonYouOne() {
	}
	public void fromBytes(MyBinaryReader bytes) {
		// Layout: uid, name, the place they attacked from, and the battle end time.
		uid = bytes.ReadBigUid();
		name = bytes.ReadString();

		from_place = bytes.ReadInt32();
		battle_end_time = bytes.ReadUInt64();
	}
}
