/*
 * Drives tutorial and help pointers on the missions map by placing a helper finger over a mission,
 * the revert button or dialog buttons. During the tutorial it blocks camera input so only the
 * pointed mission can be tapped. If a mission pointer is requested before the map has loaded, the
 * request is stored and replayed once from the map-load event. Dialog open and close hooks send
 * each dialog type to the pointer it needs and advance or clear the tutorial task. After a dialog
 * closes, they restore the next-mission pointer.
 */
using UnityEngine;

public class MissionMapTutorial : TutorialBase
{
    /// <summary>
    /// Keeps a mission-pointer request that arrived before the map loaded; the finger id is stored
    /// in the inherited finger_id.
    /// </summary>
    private MissionId mission_id = new MissionId();


    override protected void OnEnable()
    {
        base.OnEnable();
    }

    override protected void OnDisable()
    {
        base.OnDisable();

        // Leaving the map also stops the next-mission helper, so it does not run while this
        // tutorial is inactive.
        Managers.helpManager().stopHelperNextMission();
    }



    public void helperClickNextMission()
    {
        // Returns without a finger while this object is inactive or any dialog covers the map.
        if( !gameObject.activeInHierarchy )
            return;

        if( Managers.dlgManager().anyDlgShown )
            return;

        helperClickMission( HelpManagerCommon.nextMissionId, FingerId.HELP_NEXT_MISSION);
    }



    public void helperClickBtnRevert(FingerId finger_id)
    {
        // When initializeDelay returns false, the method exits at once, having handed over a
        // delegate that repeats this same call with the same finger id.
        if( !initializeDelay( delegate { helperClickBtnRevert(finger_id);})  )
            return;

        var btn_revert = Managers.missionPanel().getButtonScript;

        addHelperFinger( string.Empty, btn_revert , finger_id, "SceneLayer", false );
    }



    public void helperClickMission(MissionId mission_id, FingerId finger_id)
    {
        if( !initializeDelay( delegate { helperClickMission(mission_id, finger_id);})  )
            return;

        if( Managers.missionRootUI().isMissionMapLoaded )
        {
            // A request for a map other than the loaded one is dropped, not stored for later.
            if( Managers.missionRootUI().curMapId != mission_id.map_id )
                return;

            var mission_ui = Managers.missionRootUI().findMissionUIFromId( mission_id );

            addHelperFinger( string.Empty, null, mission_ui.transform, TutorialPanel.SIZE_BTN_MISSION, false, finger_id, "SceneLayer", false);

            if( Managers.tutorialManager().playTutorial )
            {
                // The camera is blocked for taps and movement first, then taps are re-enabled on
                // the target mission alone, so that mission is the only tappable thing.
                Managers.mainCameraManager().setBlockTap( true );
                Managers.mainCameraManager().setBlockMove( true, true );
                mission_ui.setBlockTap( false );

                StartCoroutine
                (
                    TweenUI.waitAndDo( 0, delegate { SkyViewEventManager.onTweenCameraToMissions.Invoke(mission_id.mission_id, 1); }, 1)
                );
            }
        }
        else
        {
            // Stores the request and waits for the load; onMissionMapLoad unsubscribes before
            // retrying, so each subscription replays only once.
            this.mission_id = mission_id;
            this.finger_id  = finger_id;
            SkyViewEventManager.onMissionMapLoad += onMissionMapLoad;
        }
    }

    void onMissionMapLoad(byte map_id)
    {
        SkyViewEventManager.onMissionMapLoad -= onMissionMapLoad;

        helperClickMission( mission_id, finger_id );
    }


    override protected void dlgOpen(DlgBase dlg_base)
    {
        // Settings dialogs are ignored on both open and close during the first tutorial stage.
        if( isDlgSettingInFirstStageTutorial( dlg_base ) )
            return;

        base.dlgOpen( dlg_base );

        // Any dialog hides the next-mission finger; dlgClose brings it back through
        // helperClickNextMission.
        if( Managers.helpManager().show_next_mission_map )
            deleteHelperFinger( FingerId.HELP_NEXT_MISSION );

        if( !Managers.tutorialManager().playTutorial )
            return;

        // These two help tasks end the tutorial task on any dialog before the dialog type is even
        // checked.
        if( Managers.helpManager().isHelpTask(HelpManager.HelpTask.HELP_TASK_FIGHT_PREV_MISSION) ||
            Managers.helpManager().isHelpTask(HelpManager.HelpTask.HELP_TASK_FIND_MISSION) )
        {
            Managers.tutorialManager().blockTutorialPanel();

            Managers.tutorialManager().changeTutorialTaskToNoTask();
        }
        else if( dlg_base is DlgMissionEnter )
        {
            dlgBaseOpen( dlg_base );
        }
        else if( dlg_base is DlgPrepareBattle )
        {
            dlgPrepareBattleOpen( dlg_base );
        }
        else if( dlg_base is DlgNewLevel )
        {
            dlgBaseOpen( dlg_base );
        }
        else if( dlg_base is DlgNewHero )
        {
            dlgNewHeroOpen( dlg_base as DlgNewHero );
        }
        else if( dlg_base is DlgTaskMission )
        {
            dlgBaseOpen( dlg_base );
        }
        else if( dlg_base is DlgNewAwards )
        {
            dlgBaseOpen( dlg_base );
        }
        else if( dlg_base is DlgAwardCommon )
        {
            dlgAwardCommon( dlg_base );
        }
        else
        {
            // Dialog types not listed above get a finger on their close control.
            addHelperCloseDlg( dlg_base );
        }
    }

    override protected void dlgClose(DlgBase dlg_base)
    {
        if( isDlgSettingInFirstStageTutorial( dlg_base ) )
            return;

        base.dlgClose( dlg_base );

        if( Managers.helpManager().show_next_mission_map )
        {
            // helperClickNextMission exits by itself if another dialog is still shown.
            helperClickNextMission();
        }

        if( dlg_base is DlgPrepareBattle )
        {
            dlgPrepareBattleClose();
        }
        else if( dlg_base is DlgAwardCommon )
        {
            Managers.tutorialManager().checkCloseDlgShopItemAward();
        }
    }

    private void dlgNewHeroOpen(DlgNewHero dlg_base)
    {
        addHelperFinger( string.Empty, dlg_base.btn_ok, dlg_base.sorting_layer_name, false );
        dlg_base.setColliderPositionZ( -220 );
    }

    private void dlgPrepareBattleOpen(DlgBase dlg_base)
    {
        // At this task the finger points at cancel instead of OK. Assigning with "=" replaces any
        // earlier click handler, so cancel only advances the task.
        if( Managers.tutorialManager().nowThisTutorialTask( TutorialTask.TT_ENTER_MISSION_4 ) )
        {
            Managers.helpManager().skipRoad();

            dlg_base.btn_cancel.action_click_destroy = delegate
                {
                    Managers.tutorialManager().changeTutorialTaskToNext();
                };

            addHelperFinger( string.Empty, dlg_base.btn_cancel, dlg_base.sorting_layer_name, false );
        }
        else
        {
            addHelperFinger( string.Empty, dlg_base.btn_ok, dlg_base.sorting_layer_name, false );
        }

        if( Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_FIGHT_PREV_MISSION ) )
            dlg_base.btn_ok.action_click_destroy += Managers.tutorialManager().changeTutorialTaskToNoTask;
    }
    private void dlgPrepareBattleClose()
    {
        if( Managers.tutorialManager().playTutorial )
            Managers.tutorialManager().blockTutorialPanel();
    }

    private void dlgAwardCommon(DlgBase dlg_base)
	{
		// At this task, OK only blocks the tutorial panel, replacing any earlier click handler.
		if ( Managers.tutorialManager().nowThisTutorialTask( TutorialTask.TT_ENTER_MISSION_11 )){
			dlg_base.btn_ok.action_click_destroy =	delegate () {
														Managers.tutorialManager().blockTutorialPanel();
													};
		}
		
		addHelperFinger( "TUTORIAL_GET_PRIZE", dlg_base.btn_ok, dlg_base.sorting_layer_name, false );
	}

}
