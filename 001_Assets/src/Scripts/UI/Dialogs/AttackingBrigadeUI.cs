/*
 * Attacking-squad panel of the offline arena screen. Each time it is enabled it clears all avatar
 * slots and refills them from the viewer's heroes that are in the brigade, places each by its
 * brigade position and shows the summed power. Arrows appear only on wide or quad screens and only
 * while the player lacks first place offline. The change button opens the brigade scene, with the
 * offline arena passed as the second location.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AttackingBrigadeUI : MonoBehaviour
{
	tk2dTextMesh                        tm_title;
    PowerStatsUI                        power_ui;
    GameObject                          go_arrows;
    ButtonScript                        bs_change_brigade;
    AvaContentPrepareBattle[]           avas;
    /// <summary>
    /// Computed once in Awake, so the screen shape is not rechecked later.
    /// </summary>
    bool                                show_arrow_in_this_screen;

	void Awake()
	{
        this.tm_title = this.transform.Find("ArenaTitle/Text").GetComponent<tk2dTextMesh>();
        this.power_ui = this.transform.Find("TeamContent").GetComponentInChildren<PowerStatsUI>();
        this.go_arrows = this.transform.Find("ObjectArrows").gameObject;
        this.avas = this.GetComponentsInChildren<AvaContentPrepareBattle>();
        this.bs_change_brigade = this.GetComponentInChildren<ButtonScript>();
        this.show_arrow_in_this_screen = CommonFuncsView.isScreenWide || CommonFuncsView.isScreenQuad;

        this.bs_change_brigade.action_click += this.onClickChangeBtigade;

        SkyViewEventManager.onChangeLanguage += this.onChangeLanguage;
        this.onChangeLanguage();
	}

    void OnEnable()
    {
        if (this.show_arrow_in_this_screen)
            this.go_arrows.SetActive(!ArenaModel.hasFirstPlaceInArenaOffline());
        else
            this.go_arrows.SetActive(false);

        List<UnitHero>      lhuh = GlobalCache.p_viewer.units;
        
        // Sum of totalPower over brigade heroes. For example, heroes of 1200 and 800 give the
        // label "2000".
        UInt64              upt = 0;

        // Clears every slot first, so a slot whose hero has left the brigade does not keep an old
        // avatar.
        Array.ForEach(this.avas, x => x.setNotActive());
        for (int i = 0, cnt = lhuh.Count; i < cnt; ++i)
        {
            UnitHero uh = lhuh[i];

            if (uh == null)
                continue;

            if (!uh.inBrigade)
                continue;

            // posInBrigade indexes avas directly, so it must lie within the slot count. A hero at
            // position 3 fills the fourth slot in GetComponentsInChildren order.
            sbyte i_in_brigade = (sbyte)uh.basic_data.posInBrigade;
            AvaContentPrepareBattle avacpb = this.avas[i_in_brigade];
            
            avacpb.initUnitHero(uh, false, true);
            upt += uh.totalPower;
        }

        this.power_ui.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, upt.ToString());
    }

    void onClickChangeBtigade()
    {
        // Flags the brigade panel as opened from the offline arena before switching scenes.
        Managers.brigadePanel().setFromOfflineArena();
        Managers.scnManager().setViewScene(SceneLocationId.LOC_BRIGADE, SceneLocationId.LOC_ARENA_OFFLINE);
    }

    /// <summary>
    /// Also called once from Awake to fill the initial texts.
    /// </summary>
    void onChangeLanguage()
    {
        this.tm_title.text = ArenaS.ATTACKING_TEAM;
        this.power_ui.updateTitle(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE);
    }
}
