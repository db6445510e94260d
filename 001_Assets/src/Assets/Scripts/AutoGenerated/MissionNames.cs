/*
 * Turns map and mission numbers into display text by building a field name such as "MAP3_NAME" or
 * "MAP3_M7_DESCR" and reading that public field from the MissionsS object through reflection. When
 * no such field exists, each method returns fixed placeholder text instead, or an empty string for
 * descriptions.
 */
using System.Reflection;

class MissionNames {
	/// <summary>
	/// Read once, when this class first initialises; if MissionsS.missionsS is assigned a new
	/// object later, lookups keep reading this first one.
	/// </summary>
	static MissionsS my_object = MissionsS.missionsS;
	static System.Type my_type = typeof(MissionsS);

	public static string getMapName(MissionId mission_idx) {
		return getMapName(mission_idx.map_id);
	}

	public static string getMapName(byte map_id) {
		FieldInfo fi = my_type.GetField(string.Format("MAP{0}_NAME", map_id));
		if ( fi == null ) {
			return string.Format("{0} Map name", map_id);
		} else {
			return string.Format("{0}", fi.GetValue(my_object));
		}
	}

	public static string getMissionName(MissionId mission_idx, bool with_number = true) {
		return getMissionName(mission_idx.map_id, mission_idx.mission_id, with_number);
	}

	/// <summary>
	/// With with_number the name gets a prefix of map_id * 100 + mission_id, so map 3 mission 7
	/// gives "307. " and then the name.
	/// </summary>
	public static string getMissionName(byte map_id, byte mission_id, bool with_number = true) {
		FieldInfo fi = my_type.GetField(string.Format("MAP{0}_M{1}_NAME", map_id, mission_id));
		if ( with_number ) {
			int mref_id  = map_id * 100 + mission_id;
			if ( fi == null ) {
				return string.Format("{0}. Mission name", mref_id);
			} else {
				return string.Format("{0}. {1}", mref_id, fi.GetValue(my_object));
			}
		} else {
			if ( fi == null ) {
				return string.Format("Mission name");
			} else {
				return string.Format("{0}", fi.GetValue(my_object));
			}
		}
	}

	public static string getMissionDescr(MissionId mission_idx) {
		return getMissionDescr(mission_idx.map_id, mission_idx.mission_id);
	}

	/// <summary>
	/// A missing description field gives an empty string rather than placeholder text.
	/// </summary>
	public static string getMissionDescr(byte map_id, byte miss_id) {
		FieldInfo fi = my_type.GetField(string.Format("MAP{0}_M{1}_DESCR", map_id, miss_id));
		if ( fi == null ) {
			return string.Empty;
		} else {
			return string.Format("{0}", fi.GetValue(my_object));
		}
	}
}
