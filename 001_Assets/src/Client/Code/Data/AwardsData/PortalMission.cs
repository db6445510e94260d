/// <summary>
/// Adds a required rune item, required level and target map id, read from the stream right after
/// the shared mission fields.
/// </summary>
public class PortalMission : MissionBase {
    public RuneItemId needed_item_id;
    public short req_level;
    public byte new_map_id;

    public PortalMission() {
    }
    
    public override void fromBytes(MyBinaryReader bytes) {
        base.fromBytes(bytes);
        
        needed_item_id = (RuneItemId)bytes.ReadUInt16();
        req_level = bytes.ReadInt16();
        new_map_id = bytes.ReadByte();
    }    
}
