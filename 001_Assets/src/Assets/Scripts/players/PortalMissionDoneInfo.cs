/*
 * Portal record that reads the required rune, required level and target map from the portal
 * mission definition by casting it. It uses flag bit 0x10 to report whether the portal dialog was
 * opened.
 */
using UnityEngine;

public class PortalMissionDoneInfo : MissionDoneInfo
{
    private const byte WAS_PORTAL_DLG_OPENED = 0x10;

    public PortalMissionDoneInfo(MissionBase mb) : base(mb)
    {

    }

    public RuneItemId neededItemId()
    {
        return (this.mb as PortalMission).needed_item_id;
    }

    public short reqLevel()
    {
        return (this.mb as PortalMission).req_level;
    }

    public byte newMapId()
    {
        return (this.mb as PortalMission).new_map_id;
    }

    public bool wasPortalDlgOpened { get { return this.isFlagSet(WAS_PORTAL_DLG_OPENED); } }
}
