/*
 * Holds the player's result for one fight mission: stars, points, pass count, souls today, runes
 * collected and unit power, read in that order after the base flags. Star progress is stored as a
 * running point total. curPoints and neededPointsForCurStar turn that total into progress within
 * the next star, and the thresholds are lower on the first map.
 */
using UnityEngine;

public class FightMissionDoneInfo : MissionDoneInfo
{
    public byte stars = 0;
    public short points = 0;
    public uint passing_count;
    public byte souls_count_today = 0;
    public ulong units_total_power = 0;
    public byte view_stars = 0; // stars that we must view

    public RunesCountsGotInMission runes_got_counts = new RunesCountsGotInMission();

    public FightMissionDoneInfo(MissionBase mb): base(mb)
    {

    }

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);

        stars = bytes.ReadByte();
        points = bytes.ReadInt16();
        passing_count = bytes.ReadUInt32();
        souls_count_today = bytes.ReadByte();

        runes_got_counts.fromBytes(bytes);

        units_total_power = bytes.ReadUInt64();

        if (this.isPassedAtLeastOnce) {
            // view_stars stays 0 until the first pass, then becomes stars + 1.
            this.view_stars = (byte)(this.stars + 1); 
        }
        else {
            this.view_stars = 0;
        }
    }

    public bool canGetAward { get { 
            FightMission fm = this.mb as FightMission; 
            if (fm.isBigMission) { return true; } 
            // Big missions always award; little ones award only before their first pass.
            return (passing_count < 1); 
} }

    public short neededPointsForCurStar
    {
        get {
            bool first_map = this.getMissionId().firstMap;
            return neededPointsForStar((byte)(this.stars + 1), first_map);
        }
    }

    private short neededPointsForStar(byte star)
    {
        bool first_map = this.getMissionId().firstMap;
        return neededPointsForStar(star, first_map);
    }

    /// <summary>
    /// Points for each star step, not cumulative: 10, 20 and 40 off the first map, 5, 15 and 30 on
    /// it, and 0 for any other star.
    /// </summary>
    private static short neededPointsForStar(byte star, bool is_first_map)
    {
        switch (star) {
            case 0:
                return 0;
            case 1:
                return (short)((is_first_map) ? 5 : 10);
            case 2:
                return (short)((is_first_map) ? 15 : 20);
            case 3:
                return (short)((is_first_map) ? 30 : 40);
            default:
                return 0;
        }
    }

    public short curPoints
    {
        get
        {
            short r = this.points;
            switch (this.stars + 1) { // stars in device start from 1
                case 1:
                    r = this.points;
                    break;
                case 2:
                    r = (short)(this.points - (this.neededPointsForStar(1)));
                    break;
                case 3:
                    // Example off the first map with stars 2 and points 35: 35 − (10 + 20) = 5
                    // points into the third star. With stars 3, points are returned unchanged.
                    r = (short)(this.points - (this.neededPointsForStar(1) + this.neededPointsForStar(2)));
                    break;
            }

            return r;
        }
    }

    public ulong unitsTotalPower{ get{ return this.units_total_power; } }

    public FightMission fightMission { get{ return this.mb as FightMission; } }


}
