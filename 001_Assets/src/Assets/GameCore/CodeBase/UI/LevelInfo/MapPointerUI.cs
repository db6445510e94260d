/*
 * Configures one row of the location list: an icon, a map title, an info line, a green or red
 * availability sprite, and a click_action closure that click() runs. Each adjust method fills all
 * of these for one kind of location. The three special locations share
 * adjustLocationWithUnknownMissions, which is gated by the viewer's level and the tutorial state.
 */
using UnityEngine;

public class MapPointerUI : MonoBehaviour, IScrollableGameObject {

	tk2dTextMesh tm_name_map;
	tk2dTextMesh tm_info_mission;
	tk2dSlicedSprite ss_available;

	tk2dSlicedSprite ss_map_icon;

	void Awake() {
		tm_name_map = transform.Find("TextMapName").GetComponent<tk2dTextMesh>();
		tm_info_mission = transform.Find("TextMissionName").GetComponent<tk2dTextMesh>();
		ss_available = transform.Find("SpriteMissionOk").GetComponent<tk2dSlicedSprite>();
		ss_map_icon = transform.Find("MapIcon").GetComponent<tk2dSlicedSprite>(); 
	}

	public void adjustCrusadePointer() {
		drawIcon(IconBtnsName.CRUSADE_MAP);
		tm_name_map.text = string.Format("^3{0}^0", CrusadeS.CRUSADE_TITTLE);
		adjustLocationWithUnknownMissions(33, SceneLocationId.LOC_CRUSADE, Managers.helpManager().helperFindMission);
	}

	public void adjustBossPointer() {
		drawIcon(IconBtnsName.BOSS_MAP);
		tm_name_map.text = string.Format("^3{0}^0", BossesS.BOSSES_TITTLE);
		adjustLocationWithUnknownMissions(23, SceneLocationId.LOC_BOSS, Managers.helpManager().helperFindMission);
	}

	public void adjustChestPrizePointer() {
		drawIcon(IconBtnsName.COFFER);
		tm_name_map.text = string.Format("^3{0}^0", DialogsS.DLG_CHEST_PRIZE_TITLE);
		adjustLocationWithUnknownMissions(6, SceneLocationId.LOC_MAINMENU, Managers.dlgManager().addDlgChestPrize);
	}

	/// <summary>
	/// An open mission also requires checkTutorial to pass. The closure captures mission_id, so
	/// each row jumps to its own map and mission.
	/// </summary>
	public void adjustMissionPointer(MissionId mission_id, bool is_available) {
		drawIcon(IconBtnsName.MISSIONS_MAP);
		tk2dTextMeshExpands.scaledTextWith2Colors(tm_name_map, BaseS.MAP, TextGradient.LIME, MissionNames.getMapName(mission_id));
		tk2dTextMeshExpands.scaledOneLineText(tm_info_mission, MissionNames.getMissionName( mission_id, true ));

		is_available = checkTutorial(is_available);
		available(is_available);

		if (is_available) {
			click_action = () => {
				Managers.dlgManager().hideAllDlg(true);
				Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMENU);
				Managers.missionRootUI().setMap(mission_id.map_id);
				Managers.helpManager().helperFindMission(mission_id);
				playSoundOpen();	
			};
		} else {
			click_action = () => {
	    		Managers.tipManager().AddTooltipMessage(DialogsS.DLG_MISSION_ENTER_MISSION_NOT_AVAILABLE);
				playSoundClose();	
			};
		}
	}
	
	void drawIcon(IconBtnsName icon_name) {
		Managers.spriteHelper().setSpriteIconById( ss_map_icon, icon_name);
	}

	/// <summary>
	/// The row is open when the viewer has need_level and checkTutorial passes. Its click hides
	/// every dialog, switches the view scene to transition_loc and then runs helper. Otherwise the
	/// row is red, shows the level it opens from, and its click opens the need-level dialog with
	/// the viewer's current level.
	/// </summary>
	void adjustLocationWithUnknownMissions(short need_level, SceneLocationId transition_loc, System.Action helper) {
		if (GlobalCache.p_viewer.hasNeededLevel(need_level) && checkTutorial(true)) {
			available(true);
			tm_info_mission.text = BaseS.APPEAR_ACCIDENT;
			click_action = () => {
				Managers.dlgManager().hideAllDlg(true);
				Managers.scnManager().setViewScene( transition_loc, SceneLocationId.LOC_MAINMENU );
				helper();	
				playSoundOpen();
			};
		} else {
			available(false);
			tm_info_mission.text = string.Format( BaseS.AVAILABLE_FROM_LVL, need_level);
			click_action = () => {
	    		Managers.dlgManager().AddDlgNeedLevel( need_level, GlobalCache.p_viewer.level.level, false );
				playSoundClose();
			};
		}
	}

	/// <summary>
	/// While tutorial_info.isTaskNoTask is false, every row is forced unavailable; otherwise the
	/// given value passes through unchanged.
	/// </summary>
	bool checkTutorial(bool is_available) {
		if (GlobalCache.p_viewer.tutorial_info.isTaskNoTask) {
			return is_available;
		} else {
			return false;
		}
	}

	void available(bool is_available) {
		ss_available.color = is_available? Color.green : Color.red;
	}
	
	/// <summary>
	/// Must be set by one of the adjust methods before click() is called.
	/// </summary>
	System.Action click_action;
	public void click () {
		click_action();
	}
	
	void playSoundOpen() {
    	Managers.audioManager().playUI(SoundUIId.CLICK_HERO_01);
	}
	void playSoundClose() {
    	Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
	}
}
