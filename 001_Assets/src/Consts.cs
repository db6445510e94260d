using System;

public static class Consts
{
	const double ARMOR_REDUCTION_FACTOR = 0.06;

	// процент урона, который поглощает броня (физическая или магическая) величиной armor
	public static double calcLikeArmor( int armor )
	{
		double k = ARMOR_REDUCTION_FACTOR * armor;
		return 100.0 * k / (1.0 + ARMOR_REDUCTION_FACTOR * Math.Abs( armor ));
	} // end calcLikeArmor()

} // end class Consts
