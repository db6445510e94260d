/*
 * Drives the caption shown over a guild building. Initialization is retried once per frame while
 * the object is active. On a language change, the capture button gets text and an icon per
 * building. The clicked scenery item is looked up through the guilds scenery manager. For the clan
 * track building, LateUpdate fades the caption and turns off its collider as its local x position
 * moves left. Disabling the object restores full alpha and an active collider.
 */
using System.Collections;
using UnityEngine;





public class GuildsBuildingCaptionUI : BaseBuildingCaptionUI
{
    protected override void OnEnable()
    {
        base.OnEnable();
        // The base OnEnable runs first. The retry coroutine is skipped once initialization has
        // succeeded.
        if ( was_inited )    return;

        StartCoroutine( OnEnableCoroutine() );
    }

    /// <summary>
    /// Resets the fade, so re-enabling starts visible and clickable until the next LateUpdate
    /// recalculates.
    /// </summary>
    private void OnDisable()
    {
        setAlpha(1);
        setColliderActive(true);
    }

    private IEnumerator OnEnableCoroutine()
    {
        // Calls init() once per frame until was_inited is set or the object leaves the hierarchy;
        // deactivation also stops the coroutine.
        while ( !was_inited && gameObject.activeInHierarchy )
        {
            init();
            yield return null;
        }
    }



    protected override void Awake()
    {
        base.Awake();
        // The true argument includes inactive children in the search, so the controller is found
        // even when hidden.
        building_position_controller    = Managers.guildsSceneryUI().GetComponentInChildren<BuildingPositionControllerUI>(true);
        min_y_val                       = int.MinValue;
    }

    protected override void onChangeLanguage()
    {
        // Buildings without a case leave the button untouched.
        switch (building_id)
        {
            case BuildingPositionControllerUI.Buildings.Guilds_Clan_track:              btn_capture.initBtn(BaseS.GUILDS_CLAN_TRACK_PASS,   IconBtnsName.BOW);  break;
            case BuildingPositionControllerUI.Buildings.Guilds_Bank:                    btn_capture.initBtn(BaseS.GUILDS_BANK_PASS,         IconBtnsName.EYE);  break;
            case BuildingPositionControllerUI.Buildings.Guilds_Shop:                    btn_capture.initBtn(BaseS.GUILDS_SHOP_PASS,         IconBtnsName.BAG);  break;
            case BuildingPositionControllerUI.Buildings.Guilds_Altar:                   btn_capture.initBtn(BaseS.GUILDS_ALTAR_PASS,        IconBtnsName.EYE);  break;
            case BuildingPositionControllerUI.Buildings.Guilds_Clan_info:               btn_capture.initBtn(BaseS.GUILDS_CLAN_INFO_PASS,    IconBtnsName.LEAF); break;
            case BuildingPositionControllerUI.Buildings.Guilds_Guilds_flag:             btn_capture.initBtn(BaseS.GUILDS_GUILDS_FLAG_PASS,  IconBtnsName.FLAG); break;
        }
    }

    protected override Clicked3DItemBase clicked3DItemBase
    {
        get { return Managers.guildsSceneryUI().getClicked3DMainMenuItem(building_id); }
    }

    private void checkOverlapping()
    {
        if (building_id != BuildingPositionControllerUI.Buildings.Guilds_Clan_track)
            return;

        // These local constants shadow the min_y_val field. The fade runs over local x from -480
        // to -280, a 200-unit range.
        const int max_y_val = -280;
        const int min_y_val = max_y_val - 200;
        const int overlap_range = max_y_val - min_y_val;

        Vector3 pocket_local_pos = gameObject.transform.localPosition;
        // For example, x = -380 gives (-380 + 480) / 200 = 0.5, so the caption is half transparent
        // and its collider is off. The collider turns on only once x is above -300, where alpha
        // exceeds 0.9.
        float alpha = (pocket_local_pos.x - min_y_val)/overlap_range;
        alpha = Mathf.Clamp01(alpha);

        setAlpha(alpha);
        setColliderActive(alpha > 0.9f);
    }

    protected override void LateUpdate()
    {
        // The fade is reapplied every frame after the base LateUpdate, so it overrides any alpha
        // the base sets.
        base.LateUpdate();

        checkOverlapping();
    }
}
