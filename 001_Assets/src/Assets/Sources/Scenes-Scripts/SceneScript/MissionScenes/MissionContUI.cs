/*
 * Mission scene UI that shows the loaded map's name once a mission map loads. It points the exit
 * button and the return location at the main map when more than one map can be opened, and at the
 * main menu otherwise.
 */
using UnityEngine;

public class MissionContUI : BaseMissionContUI
{
    private bool can_open_more_than_one_map = false;

    private byte map_id;

    private MissionMapTutorial mission_map_tutorial;


    /// <summary>
    /// base.Awake already calls onChangeLanguage through the override, so the name is first set
    /// with map_id 0 until onMissionMapLoad supplies the real id.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        SkyViewEventManager.onMissionMapLoad += onMissionMapLoad;
    }

    protected override void setBsExit()
    {
        bs_exit.initBtn(can_open_more_than_one_map ? BaseS.MAIN_MAP : BaseS.MAIN_MENU, IconBtnsName.BACK);
    }

    protected override void setReturnLocation()
    {
        scene_base.custom_return_location = can_open_more_than_one_map ? 
                                            SceneLocationId.LOC_MAINMAP :
                                            SceneLocationId.LOC_MAINMENU;
    }

    void onMissionMapLoad(byte map_id)
    {
        this.map_id = map_id;
        drawCanOpenMoreThanOneMap();
        onChangeLanguage();
    }

    /// <summary>
    /// Recomputes the flag and the return location together; the button still needs setBsExit,
    /// which OnEnable and onChangeLanguage call afterwards.
    /// </summary>
    private void drawCanOpenMoreThanOneMap()
    {
        can_open_more_than_one_map = MissionModel.canOpenMoreThanOneMap();
        setReturnLocation();
    }

    void OnEnable()
    {
        drawCanOpenMoreThanOneMap();
        setBsExit();
    }

    protected override void onChangeLanguage()
    {
        base.onChangeLanguage();
        tm_map_name.text = MissionNames.getMapName(map_id);
    }

    /// <summary>
    /// Adds a MissionMapTutorial to this object on the first call and reuses it afterwards.
    /// </summary>
    public MissionMapTutorial tutorial()
    {
        if (mission_map_tutorial == null)
        {
            mission_map_tutorial = gameObject.AddComponent<MissionMapTutorial>() as MissionMapTutorial;
        }

        return mission_map_tutorial;
    }
}
