/*
 * Keeps the player's mission records for one map, keyed by mission id. The constructor creates one
 * record per mission in the cached map definition and picks the record class by mission type; it
 * does not fill the records from a stream. The two progress methods walk the records to compute
 * the map's current and maximum progress, each reduced by one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionsMapDoneInfo
{
    
    private byte map_id;

    private Dictionary<byte, MissionDoneInfo> missions = new Dictionary<byte, MissionDoneInfo>();



    public MissionsMapDoneInfo(byte map_id)
    {
        this.map_id = map_id;
        MissionsMap mm = GlobalCache.getMissionsMap(map_id);
        // Without a cached map the collection stays empty, so the count is 0 and every lookup
        // returns null.
        if (mm == null) { Dbg.logErr("MissionsMapDoneInfo.MissionsMapDoneInfo( map_id {0} )  MissionsMap in null!", map_id); return; }

        foreach (MissionBase mb in mm.missions) {
            this.addMissionDoneInfo(MissionsMapDoneInfo.createMissionInstance(mb));
        }

        Dbg.logFormat("MissionsMapDoneInfo.MissionsMapDoneInfo( map_id {0} )  missions.Count {1}", map_id, mm.missions.Count);
    }

    public int getMissionsCount() { return missions.Count; }


    private static MissionDoneInfo createMissionInstance(MissionBase mb)
    {
        MissionDoneInfo mdi = null;
        switch (mb.type) {
            case MissionType.MISSION_TYPE_FIGHT:
                mdi = new FightMissionDoneInfo(mb);
                break;
            case MissionType.MISSION_TYPE_PORTAL:
                mdi = new PortalMissionDoneInfo(mb);
                break;
            case MissionType.MISSION_TYPE_TASK:
                mdi = new TaskMissionDoneInfo(mb);
                break;
            default:
                Dbg.logErr("createMissionInstance( type {0} )   incorrect type", mb.type);
                break;
        }

        return mdi;
    }


    public byte mapId { get{ return map_id; } }

    public int missionsProgressPoints()
    {
        int r = 0;
        foreach (MissionDoneInfo mdi in this.missions.Values)
        {
            if (mdi.isFight) {
                FightMissionDoneInfo fa = mdi as FightMissionDoneInfo;

                if (fa.fightMission.isBigMission) { r += fa.stars; }
                if (mdi.isPassedAtLeastOnce) { r++; }
            }
            if (mdi.isPortal) {
                PortalMissionDoneInfo md = mdi as PortalMissionDoneInfo;
                if (md.isTodo) { r++; }
            }
            if (mdi.isTask) {
                TaskMissionDoneInfo tam = mdi as TaskMissionDoneInfo;
                if (tam.isAwardGot) { r++; }
            }
        }

        // Example: one big fight passed with 2 stars plus one passed little fight gives 2 + 1 + 1
        // − 1 = 3.
        r -= 1; // last map to boss

        if (r < 0) { 
            r = 0;  
            Dbg.logWarning("MissionsMapDoneInfo.missionsProgressPonts points < 0 !!!"); 
        }

        return r;
    }

    public int missionsMaxProgressPoints()
    {
        int r = 0;
        foreach (MissionDoneInfo mdi in this.missions.Values)
        {
            if (mdi.isFight)
            {
                FightMissionDoneInfo fa = mdi as FightMissionDoneInfo;

                // The same map has a maximum of (3 + 1) + 1 − 1 = 4.
                if (fa.fightMission.isBigMission) { r += 3; }
            }
            ++r;
        }

        r -= 1; // last map to boss

        if (r < 0) { 
            r = 0;
            Dbg.logWarning("MissionsMapDoneInfo.missionsMaxProgressPoints points < 0 !!!"); 
        }

        return r;
    }

    public void addMissionDoneInfo(MissionDoneInfo mdi)
    {
        // Replaces any existing record with the same mission id.
        missions[mdi.missionId] = mdi;
    }

    public MissionDoneInfo getMissionDoneInfo(byte mission_id)
    {
        MissionDoneInfo mdi = null;
        missions.TryGetValue(mission_id, out mdi);
        // A missing id logs a warning and returns null.
        if (mdi == null) { Dbg.logWarning("MissionsMapDoneInfo( byte mission_id {0} ) map_id {1}  MissionsMapDoneInfo is null!", mission_id, map_id); return null; }
        return mdi;
    }
}
