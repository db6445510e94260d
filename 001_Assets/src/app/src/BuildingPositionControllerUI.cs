/*
 * Maps each Buildings value to a scene object by its index in pos_list and returns that object's
 * screen position through the main camera, for captions to follow.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingPositionControllerUI : MonoBehaviour {
  /// <summary>
  /// Values double as indices into pos_list, so the list order must match this enum.
  /// </summary>
  public enum Buildings {
    None=-1,
    MainMenu_Missions=0,
    MainMenu_Boss_mission,
    MainMenu_Brigade,
    MainMenu_Gate,
    MainMenu_Hall_of_Glory,
    MainMenu_Workshop,
    MainMenu_Prize,
    MainMenu_Arena,
    Guilds_Clan_track,
    Guilds_Bank,
    Guilds_Shop,
    Guilds_Altar,
    Guilds_Clan_info,
    Guilds_Guilds_flag,

  }
  public List<GameObject> pos_list = new List<GameObject>();

  public Vector3 getScreenPos(Buildings building_id) {
    // None (-1) or an id past the end of the list yields Vector3.zero instead of an index error.
    if (building_id < 0 || (int)building_id >= pos_list.Count)
      return Vector3.zero;
    return Managers.mainCamera().WorldToScreenPoint(pos_list[(int)building_id].transform.position);
  }
}
