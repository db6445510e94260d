/*
 * Portal dialog that moves the player to another map. setMission reads the target map, required
 * level and required key from the portal state, fetches that map's states and lays out the level
 * and key panels. Go is interactive only when the states include ALL_CONDITIONS_ARE_VALUES.
 * Pressing Go shows a tooltip of what is missing and pulses the missing item's icon; clicking it
 * closes every dialog and moves to the new map. Icon scales saved in Awake are restored after each
 * pulse and on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgPortalMission : DlgBase {

	private tk2dTextMesh		need_level_tm;
	private tk2dTextMesh		need_key_tm;
	private tk2dTextMesh		have_key_tm;
    private tk2dTextMesh        have_all_tm;
	
	private RuneItemUI			key_item;
	private LevelInfoUI	level_info_ui;
	
	private GameObject 			level_cont;
	private GameObject 			key_cont;
	
	/// <summary>
	/// Original local scales captured in Awake; toNormalSize and the pulse tween return the icons
	/// to these values.
	/// </summary>
	private Vector3 			level_scale = Vector3.zero;
	private Vector3 			key_scale = Vector3.zero;
	
	private short				req_level;
	private RuneItemId			req_key;
	// Map ID to teleport.
	private byte				new_map_id;
	
	private bool				check_level;
	private bool				check_key;
	
	/// <summary>
	/// Filled in setMission; the button state, text colours and tips below depend only on which
	/// MapState values it contains.
	/// </summary>
	private List<MapState>		map_states = new List<MapState>();
	
	protected override void Awake () {
        have_all_tm = gameObject.transform.Find("ContentDlg/YouHaveAll").GetComponent<tk2dTextMesh>();

		level_cont = gameObject.transform.Find("ContentDlg/ContentLevel").gameObject;
		key_cont = gameObject.transform.Find("ContentDlg/ContentKey").gameObject;
		
		need_level_tm = level_cont.transform.Find("TextNeedLevel").GetComponent<tk2dTextMesh>();
		need_key_tm = key_cont.transform.Find("TextKey").GetComponent<tk2dTextMesh>();
		have_key_tm = key_cont.transform.Find("TextHaveKey").GetComponent<tk2dTextMesh>();
       
        key_item = GetComponentInChildren<RuneItemUI>();
        level_info_ui = GetComponentInChildren<LevelInfoUI>();
        
		level_scale = level_info_ui.transform.localScale;
		key_scale = key_item.transform.localScale;
		
		btn_ok.action_click += onClickGoToBtn;
		btn_ok.action_down += onDownShowWatsNeed;
		btn_cancel.action_click += closeDlg;
		
		base.Awake ();
	}

    /// <summary>
    /// True only when both the target map and the current map are 0; that case gets the citadel
    /// title and text and an empty subtitle.
    /// </summary>
    private bool isToCitadel() {
        return new_map_id == 0 && Managers.missionRootUI().curMapId == 0;
    }
	
	public void setMission(PortalMissionDoneInfo state) {
		new_map_id = state.newMapId();
		req_level = state.reqLevel();
		req_key = state.neededItemId();
		
		// A required level of 0 or a NO_RUNEITEM_ID key means that condition is not checked, and
		// this decides the panel layout in updateContPosition.
		check_level = (req_level != 0);
		check_key = (req_key != RuneItemId.NO_RUNEITEM_ID);
		
		map_states = MissionModel.getMapStates(new_map_id);
       
        if (!isToCitadel()) {
            setSubtitle (MissionNames.getMapName (new_map_id));
            setTitle (DialogsS.DLG_PORTAL_MISSION_TITLE);
            have_all_tm.text = DialogsS.DLG_PORTAL_MISSION_HAVE_ALL;
		} else {
            setSubtitle(string.Empty);
            setTitle(DialogsS.DLG_PORTAL_MISSION_TITLE_CITADEL);
		    have_all_tm.text = DialogsS.DLG_PORTAL_MISSION_HAVE_ALL_TO_CITADEL;
		}
		
		if (check_level) {
			level_info_ui.setLevelTween(req_level, 0);
		}
		
		if (check_key) {
			key_item.initRuneItem(GlobalCache.getRuneItem(req_key), true);
		}
		
		updateContPosition();
		
		updateMapStates();
	}
	
	/// <summary>
	/// Panels are placed by which checks apply: both side by side at x -135 and 135, a single one
	/// centred at x 0, or neither, showing only the have-all text. Every panel sits at y -20.
	/// </summary>
	private void updateContPosition () {
        have_all_tm.gameObject.SetActive(false);
		if (check_level && check_key) {
			level_cont.SetActive(true);
			level_cont.transform.localPosition = new Vector3(-135f, -20f, 0f);
			key_cont.SetActive(true);
			key_cont.transform.localPosition = new Vector3(135f, -20f, 0f);
		} else if (!check_level && check_key) {
			level_cont.SetActive(false);
			key_cont.SetActive(true);
			key_cont.transform.localPosition = new Vector3(0f, -20f, 0f);
		} else if (!check_key && check_level) {
			level_cont.SetActive(true);
			level_cont.transform.localPosition = new Vector3(0f, -20f, 0f);
			key_cont.SetActive(false);
		} else {
            have_all_tm.gameObject.SetActive(true);
			level_cont.SetActive(false);
			key_cont.SetActive(false);
		}
	}
	
	
	private void updateMapStates () {
		
		if (map_states.Contains(MapState.ALL_CONDITIONS_ARE_VALUES)) {
			btn_ok.setInteractive(true);
			level_info_ui.setNewColorText(TextGradient.GREEN);
			have_key_tm.textureGradient = (int)TextGradient.GREEN;
			have_key_tm.text = DialogsS.DLG_PORTAL_MISSION_HAVE_KEY;
		} else {
			btn_ok.setInteractive(false);
			// When not all conditions are met, each one is coloured on its own: the level is red
			// only if NO_LEVEL is present, and the key text is red and reads as missing only if
			// NO_KEY is present.
			level_info_ui.setNewColorText(map_states.Contains(MapState.NO_LEVEL)? TextGradient.RED: TextGradient.GREEN);

			if (map_states.Contains(MapState.NO_KEY)) {
				have_key_tm.textureGradient = (int)TextGradient.RED;
				have_key_tm.text = DialogsS.DLG_PORTAL_MISSION_HAVE_NOT_KEY;
			} else {
				have_key_tm.textureGradient = (int)TextGradient.GREEN;
				have_key_tm.text = DialogsS.DLG_PORTAL_MISSION_HAVE_KEY;
			}
		}
	}
	
	
	private void onClickGoToBtn () {
		Managers.dlgManager().CloseAllDlg();
        GoToMissionMap.gotoNewMap(new_map_id);

	}
	
	private void onDownShowWatsNeed() {
		
		string need_tip = null;
		
		// If both level and key are missing, both icons pulse, but the key message overwrites the
		// level message, so only the key message is shown.
		if (map_states.Contains(MapState.NO_LEVEL)) {
			need_tip = string.Format(DialogsS.DLG_PORTAL_MISSION_MESSAGE_TYPE1, GlobalCache.p_viewer.level.level, req_level);
            scaleThatNeeded (level_info_ui.gameObject, level_scale.x);
		}
		if (map_states.Contains(MapState.NO_KEY)) {
			need_tip = string.Format(DialogsS.DLG_PORTAL_MISSION_MESSAGE_TYPE2);
            scaleThatNeeded (key_item.gameObject, key_scale.x);
		}
		
		Managers.tipManager().AddTooltipMessage (need_tip);
	}
	
    /// <summary>
    /// Restores both icons in case the dialog is hidden while a pulse is still running.
    /// </summary>
    void OnDisable () {
        toNormalSize ();
    }
	
	// Scale for wats needed;
	private void scaleThatNeeded(GameObject scale_go, float original_scale) {
		
		// Pulses to 1.2 times the original x scale (for example 1.0 grows to 1.2), then
		// toNormalSize runs when the tween ends.
		float big_scaler = original_scale * 1.2f;
		
        StartCoroutine (TweenUI.scaleOriginalToNewAndBack (scale_go, original_scale, big_scaler, 0.2f, 0.1f, 0, 0, toNormalSize));
	}
	
	private void toNormalSize () {
		level_info_ui.transform.localScale = level_scale;
		key_item.transform.localScale = key_scale;
	}
	
	protected override void onChangeLanguage () {
		setTitle (DialogsS.DLG_PORTAL_MISSION_TITLE);
		btn_ok.setName (DialogsS.DLG_PORTAL_MISSION_BTN_GO);
		btn_cancel.setName (BaseS.CANCEL);
		need_level_tm.text = DialogsS.DLG_PORTAL_MISSION_NEED_LEVEL;
		need_key_tm.text = DialogsS.DLG_PORTAL_MISSION_NEED_KEY;
		have_all_tm.text = DialogsS.DLG_PORTAL_MISSION_HAVE_ALL;
	}
}
