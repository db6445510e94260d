/*
 * Reads mission-map data from a MyBinaryReader into plain objects. MissionsMap.fromBytes reads a
 * map header and a mission count. For each mission it reads a type byte, builds MissionBase or the
 * matching subclass, and lets that object read its own record. Each subclass calls
 * MissionBase.fromBytes first and then reads its extra fields. The type byte is consumed before
 * the object is built, and MissionBase.fromBytes reads another type byte, so every mission record
 * in the stream carries its type twice.
 */
using System.Collections.Generic;

public class MissionBase { 
    public byte parent_id;
    public byte child1;
    public byte child2;
    public byte child3;
    public MissionType type;

    public MissionId mission_id = new MissionId();     

    public MissionBase() {
    }

    /// <summary>
    /// 0xFF marks an absent mission link; NO_CHILD and NO_PARENT share this value, so a parent_id
    /// or child byte equal to it means no link.
    /// </summary>
    public static byte MISSION_ID_DEF = 0xFF;
    public static byte NO_CHILD = MISSION_ID_DEF;
    public static byte NO_PARENT = MISSION_ID_DEF;

    /// <summary>
    /// Field order must match the stream: mission id, parent, three children, then type; subclasses
    /// read their extra fields after this returns.
    /// </summary>
    public virtual void fromBytes(MyBinaryReader bytes) {
        mission_id.fromBytes(bytes);
        parent_id = bytes.ReadByte();
        child1 = bytes.ReadByte();
        child2 = bytes.ReadByte();
        child3 = bytes.ReadByte();
        type = (MissionType)bytes.ReadByte();
    }
    public bool isFight {
        get {
            return type == MissionType.MISSION_TYPE_FIGHT;
        }
    }
    public bool isTask {
        get {
            return type == MissionType.MISSION_TYPE_TASK;
        }
    }
    public bool isPortal {
        get {
            return type == MissionType.MISSION_TYPE_PORTAL;
        }
    }
    public MissionId getMissionId() {
        return mission_id;
    }
    public byte missionId {get{ return mission_id.mission_id;}}
    public byte mapId {get{ return mission_id.map_id;}}    
    public override string ToString()
    {
        return string.Format("MissionBase  mission_id {0}  parent_id {1}  type {2} ", mission_id.ToString(), parent_id.ToString(), type.ToString());
    }
}
public class MissionsMap {
    public byte map_id;
    public byte parent_map_id;
    public byte parent_portal_id;
    public RuneItemId item_for_map_needed;
    public short min_level;
    public byte start_mission1;
    public byte start_mission2;
    public byte start_mission3;    
    public List<MissionBase> missions;    

    public MissionsMap() {
    }
    
    public void fromBytes(MyBinaryReader bytes) {
        map_id = bytes.ReadByte();
        parent_map_id = bytes.ReadByte();
        parent_portal_id = bytes.ReadByte();
        item_for_map_needed = (RuneItemId)bytes.ReadUInt16();
        min_level = bytes.ReadInt16();
        start_mission1 = bytes.ReadByte();
        start_mission2 = bytes.ReadByte();
        start_mission3 = bytes.ReadByte();

        // One byte holds the count, so a map carries at most 255 missions; the list is rebuilt on
        // every call.
        byte all_mission_cnt = bytes.ReadByte();
        missions = new List<MissionBase>();
        for (byte i = 0; i < all_mission_cnt; ++i) {
            MissionType mision_type = (MissionType)bytes.ReadByte();
            MissionBase mission = null;
            switch (mision_type) {
                case MissionType.MISSION_TYPE_NONE:
                mission = new MissionBase();
                break;
                case MissionType.MISSION_TYPE_FIGHT:
                mission = new FightMission();
                break;
                case MissionType.MISSION_TYPE_TASK:
                mission = new TaskMission();
                break;
                case MissionType.MISSION_TYPE_PORTAL:
                mission = new PortalMission();
                break;                
                default:
                break;
            }
            
            mission.fromBytes(bytes);
            missions.Add(mission);
        }
    }
    
    public byte mapId {
        get {
            return map_id;
        }
    }
    
    /// <summary>
    /// Treats the argument as a list position, not a search key: with five missions, 4 returns the
    /// last one and 5 returns null.
    /// </summary>
    public MissionBase getMissionBase(short mission_id) {
        if (mission_id >= missions.Count) {
            return null;
        }
        return missions[mission_id];
    }
}
