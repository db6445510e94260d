/// <summary>
/// Identifies a mission by its map and mission index, one byte each and read in that order, with
/// map 0 counted as the first map. compareMissionId compares both bytes by value and returns false
/// for null, since Equals is not overridden.
/// </summary>
public class MissionId {

	public byte map_id;
	public byte mission_id;
	

	public MissionId() {
	}

    public MissionId(byte map_id, byte mission_id)
    {
        this.map_id = map_id;
        this.mission_id = mission_id;
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        map_id = bytes.ReadByte();
        mission_id = bytes.ReadByte();
    }

    public bool firstMap { get { return map_id == 0; } }

    
	public bool compareMissionId( MissionId m2 ) {
		if (m2 == null) { return false; }
		
		if (this.map_id != m2.map_id) { return false; }
		if (this.mission_id != m2.mission_id) { return false; }
		
		return true;
	}

    public override string ToString()
    {
        return string.Format("MissionId  map_id {0}  mission_id {1}", map_id, mission_id);
    }
}
