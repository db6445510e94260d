/*
 * Returns a fixed integer for each name in a listed set and 4444 for any other name; the class
 * holds no state.
 */
using UnityEngine;

public class FileSizeByName {

    public FileSizeByName() { }

	public static int sizeByName(string name){

		// Matching uses ordinal string equality, so "heroesprefabs" or a name with extra spaces
		// falls through to the default.
		switch(name){
			case "HeroesPrefabs":
				return  32401;
			case "HOGParticles":
				return   8141;
			case "Main_Castle":
				return 5635;
			case "Map_Mission_Prefab":
				return 1118;
			case "Map_of_Maps1":
				return 3575;
			case "Brigade":
				return 463;
			case "ArenaBackground":
				return 1488;
			case "MapBosses":
				return 2838;
			case "MapCrusade":
				return 9944;
			case "Locations":
				return 18023;
			case "Arenas":
				return 1974;
			case "MapMission_Green":
				return 6758;
			case "MapMission_Village":
				return 2944;
			case "MapMission_Sand":
				return 3831;
			case "MapMission_Dark":
				return 3361;
			case "MapMission_Snow":
				return 5101;
			case "MapMission_Forest":
				return 3405;

			default:
				return 4444;

		}
	}
}
