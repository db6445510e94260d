/*
 * Holds a road target for HelpManager: the location to reach, the unit and mission used for
 * pointing on the way, and the arrival callback.
 */
using System;

public struct HelpRoadStruct
{
    public SceneLocationId location;
    public BarrackItemId barrack_item_id;
    public MissionId mission_id;
    public Action callback;

    public HelpRoadStruct(SceneLocationId location, BarrackItemId barrack_item_id, MissionId mission_id, Action callback)
    {
        this.location = location;
        this.barrack_item_id = barrack_item_id;
        this.mission_id = mission_id != null ? mission_id : new MissionId();
        this.callback = callback;
    }
}
