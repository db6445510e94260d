/*
 * Entry point for fight missions and their failure tips. startFightMission closes all dialogs and
 * shows the battle loading block only when MissionModel accepts the start. showWhyCantStartBattle
 * shows a tooltip for the first failing check, in order: empty brigade, brigade energy, then map
 * access by level. If no check fails, no tooltip is shown.
 */
using UnityEngine;

public class BattleMissionEntrance : MonoBehaviour {

	public void startFightMission (byte map_id, byte mission_id) {

        Dbg.log("BattleMissionEntrance.startFightMission()", true);

        if (MissionModel.startFightMission(map_id, mission_id)) {
            Managers.dlgManager().CloseAllDlg();
            Managers.blockedGUI().blockLoading(LoadingTipS.TITLE_BATTLE);
        }
	}

	public void showWhyCantStartBattle(byte map_id, tk2dUIItem uiitem, bool from_brigade = true) {
		Dbg.log("BattleMissionEntrance.showWhyCantStartBattle()", true);
		
		if ( MissionModel.brigadeNoUnits() ) {
			// from_brigade picks one of two wordings for the empty-squad message.
			if (from_brigade) {
				Managers.tipManager().AddTooltipInfo (BaseS.NOT_ENOUGH_HEROES_IN_SQUAD, uiitem);
			} else {
				Managers.tipManager().AddTooltipInfo (string.Format (BaseS.NOT_ENOUGH_HEROES_IN_SQUAD_BTN, DialogsS.DLG_PREPARE_BATTLE_BTN_BRIGADE), uiitem);
			}
		}  else if ( !UnitsModel.hasBrigadeUnitsEnergy() ){
			Managers.tipManager().AddTooltipInfo ( string.Format(BaseS.NOT_ENOUGH_HERO_ENERGY, 10), uiitem);
		} else if ( !MissionModel.canOpenMap(map_id) ) {
			
			short level = GlobalCache.p_viewer.level.level;
			
			string msg = string.Format(DialogsS.PREPARE_BATTLE_MESSAGE_TYPE1, level, GlobalCache.getMissionsMap(map_id).min_level);
			Managers.tipManager().AddTooltipInfo ( msg, uiitem);
		}
	}
}
