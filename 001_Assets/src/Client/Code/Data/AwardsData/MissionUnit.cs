/// <summary>
/// Holds one unit entry read from a binary stream: barrack item, signed-byte position, level and
/// colour level, read in that fixed order.
/// </summary>
public class MissionUnit {
    public BarrackItemId barrack_item_id;
    public UnitPos pos;
    public short level;
    public byte    color_level;

    public MissionUnit(){}

    public void fromBytes(MyBinaryReader bytes){
        barrack_item_id = (BarrackItemId)bytes.ReadUInt16();
        pos = (UnitPos)bytes.ReadSByte();
        level = bytes.ReadInt16();
        color_level = bytes.ReadByte();
    }
    public UnitPos unitPos { 
        get {
            return pos;
        }       
    }
    
}
