// Stars of a passed mission as FightMissionDoneInfo.stars keeps them: counted from 0, so a mission passed with
// N stars has the value N - 1 (stars2 is 1, ... stars5 is 4). Converts to and from that byte.
public struct MissionStarsTD
{
	public static readonly MissionStarsTD stars2 = new MissionStarsTD( 1 );
	public static readonly MissionStarsTD stars3 = new MissionStarsTD( 2 );
	public static readonly MissionStarsTD stars4 = new MissionStarsTD( 3 );
	public static readonly MissionStarsTD stars5 = new MissionStarsTD( 4 );

	readonly byte stars;

	MissionStarsTD( byte stars )
	{
		this.stars = stars;
	}

	public static implicit operator MissionStarsTD( byte stars )
	{
		return new MissionStarsTD( stars );
	}

	public static implicit operator byte( MissionStarsTD mission_stars )
	{
		return mission_stars.stars;
	}
}
