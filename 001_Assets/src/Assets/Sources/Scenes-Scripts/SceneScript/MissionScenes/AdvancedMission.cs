/*
 * Shows the star result of a finished fight by hiding the level objects above the earned star
 * count, read after base.onMissions has run.
 */
using UnityEngine;

public class AdvancedMission : MissionScript
{
    public GameObject level_1;
    public GameObject level_2;
    public GameObject level_3;
    public GameObject level_4;
    public GameObject level_5;
    public GameObject flag;

    public override void onMissions()
    {
        base.onMissions();

        FightMissionDoneInfo fight_result = mission_state as FightMissionDoneInfo;
        MissionStarsTD stars = fight_result.stars;

        // The checks are cumulative: with stars3, level_4, level_5 and the flag are hidden while
        // level_1 to level_3 stay visible. level_1 is never touched.
        if (stars < MissionStarsTD.stars5)
        {
            level_5.SetActive(false);
            flag.SetActive(false);
        }

        if (stars < MissionStarsTD.stars4)
        {
            level_4.SetActive(false);
        }

        if (stars < MissionStarsTD.stars3)
        {
            level_3.SetActive(false);
        }

        if (stars < MissionStarsTD.stars2)
        {
            level_2.SetActive(false);
        }
    }
}
