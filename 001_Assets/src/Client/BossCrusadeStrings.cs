/*
 * Reads boss and crusade mission names and descriptions from BossesS and CrusadeS fields through
 * reflection. Also picks the wording for a count of boss wins.
 */
using System;
using System.Reflection;

public static class BossCrusadeStrings {
	private static readonly BossesS bosses;
	private static readonly Type bosses_type = typeof(BossesS);
	
	private static readonly CrusadeS crusade;
	private static readonly Type crusade_type = typeof(CrusadeS);
	
	public static string getCrusadeMissionName( byte mission_id ) {
		// The id is padded to two digits, so mission 7 reads field M07_NAME; the same pattern
		// applies to the other three lookups.
		FieldInfo fi_property = crusade_type.GetField( String.Format("M{0:00}_NAME", mission_id ));
		return String.Format( "{0}", fi_property .GetValue(crusade) );
	}

	public static string getCrusadeMissionDescr( byte mission_id ) {
		FieldInfo fi_property = crusade_type.GetField( String.Format("M{0:00}_DESCR", mission_id ));
		return String.Format( "{0}", fi_property .GetValue(crusade) );
	}


	public static string getBossMissionName( byte mission_id ) {
		FieldInfo fi_property = bosses_type.GetField( String.Format("M{0:00}_NAME", mission_id ));
		return String.Format( "{0}", fi_property .GetValue(bosses) );
	}
	public static string getBossMissionDescr( byte mission_id ) {
		FieldInfo fi_property = bosses_type.GetField( String.Format("M{0:00}_DESCR", mission_id ));
		return String.Format( "{0}", fi_property .GetValue(bosses) );
	}

	/// <summary>
	/// Traces: 11–20 match the first check and give WINS3 (111 also does, since 111 % 100 is 11). 1
	/// and 21 give WINS1. 2–4 and 22 give WINS2. 0, 5–9 and 25 fall through to WINS3.
	/// </summary>
	public static string getAwardString( byte bosses_won_count ) {
		if ( (bosses_won_count% 100) <=20 && (bosses_won_count% 100)>=10) {return CommonS.DLG_BOSS_PRIZE_WINS3;}
    	if ( bosses_won_count% 10 == 1 ) {return CommonS.DLG_BOSS_PRIZE_WINS1;}
    	if ( bosses_won_count% 10 >= 2 && bosses_won_count% 10 <= 4 ) {return CommonS.DLG_BOSS_PRIZE_WINS2;}
		return CommonS.DLG_BOSS_PRIZE_WINS3;
	}
}
