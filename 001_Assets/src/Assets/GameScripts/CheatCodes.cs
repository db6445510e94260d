/*
 * Turns a typed cheat command into a CheatInfo, sends it to ServerCheats, prepends it to a text
 * history and applies skill-point changes locally. Awake sets the static instance and builds the
 * name table that both parsing and history rely on, so it must run before sendCheats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CheatCodes : MonoBehaviour {
	static CheatCodes instanse = null;
	
	public string msg = string.Empty;
	[HideInInspector] public string cheat_history = string.Empty;
	public List<string> cheats_string = new List<string>();

	void Awake(){
		instanse = this;
		fillCheatsString();
	}
	
	void fillCheatsString(){
		cheats_string.Clear();
		// Each name's list position is later read back as the enum's byte value.
		for(CheatId i = CheatId.CHEAT_NO_COMMAND; (byte)i < 40; ++i){
			string cheat_string = Enum.GetName(typeof(CheatId), i).Replace("_", string.Empty);
			cheats_string.Add(cheat_string);
		}
	}

	public static void sendCheats(CheatInfo cheat_info){
		if(cheat_info.cheat_type != CheatId.CHEAT_NO_COMMAND){
			ServerCheats.newCheatMessage(cheat_info);
			instanse.cheatToHistory(cheat_info);
		}
		// client handler
		if(cheat_info.cheat_type == CheatId.CHEAT_ADD_SKILL_POINTS && cheat_info.params_0 == 0){
			int count = cheat_info.params_1;
			if(cheat_info.params_1 >= 0){
				GlobalCache.p_viewer.skillPointsInfo().addSkillPoints((byte)count);	
			} else {
				GlobalCache.p_viewer.skillPointsInfo().decSkillPoints((byte)(-count));	
			}
		}
	}

	public void onSendCheats(){
		CheatInfo cheat_info = msgToCheatInfo(msg);
		sendCheats(cheat_info);
	}
	
	void cheatToHistory(CheatInfo cheat_info){
		string cheat_string = cheats_string[(byte)cheat_info.cheat_type].ToLower();
		cheat_string += " " + cheat_info.params_0;
		cheat_string += " " + cheat_info.params_1;
		cheat_string += " " + cheat_info.params_2;
		cheat_string += "\n";
		// Prepending keeps the newest entry on top.
		cheat_history = cheat_string + cheat_history;
	}

	CheatInfo msgToCheatInfo(string msg){
		msg = msg.Replace("_", string.Empty);
		List<string> splitted_msg = new List<string>(msg.Split(' '));
		CheatId cheat_id = CheatId.CHEAT_NO_COMMAND;
		ulong param_0 = 0;
		int param_1 = -1;
		int param_2 = -1;

		if(splitted_msg.Count > 0){
			cheat_id = getCheatId(splitted_msg[0]);
		}
		if(splitted_msg.Count > 1){
			// A present but unparsable token leaves 0, while an absent one keeps the defaults, so
			// param_1 is -1 only when missing.
			ulong.TryParse(splitted_msg[1], out param_0);
		}
		if(splitted_msg.Count > 2){
			int.TryParse(splitted_msg[2], out param_1);
		}
		if(splitted_msg.Count > 3){
			int.TryParse(splitted_msg[3], out param_2);
		}

		return new CheatInfo(cheat_id, param_0, param_1, param_2);
	}
	
	CheatId getCheatId(string command){
		if(command == null){
			return CheatId.CHEAT_NO_COMMAND;
		}
		for(int i = 0; i < cheats_string.Count; ++i){
			// Prefix match returns the first table entry that fits, so earlier, shorter names win
			// over later ones.
			if(command.StartsWith(cheats_string[i], StringComparison.OrdinalIgnoreCase)){
				return (CheatId)(byte)i;
			}
		}
		int num_id = 0;
		// A plain number from 1 to 39 is taken as the id directly.
		if(int.TryParse(command, out num_id)){
			if(num_id < 40 && num_id > 0){
				return (CheatId)(byte)num_id;
			}
		}
		return CheatId.CHEAT_NO_COMMAND;
	}
}
