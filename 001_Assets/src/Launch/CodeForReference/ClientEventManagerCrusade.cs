/// <summary>
/// Declares the static crusade events as delegate fields that start empty.
/// </summary>
public class ClientEventManagerCrusade : ClientEventManagerBase {
	public static OnCrusadeWonCount onCrusadeWonCount = delegate {};
	public delegate void OnCrusadeWonCount ( byte crusade_idx );

	public static OnCrusadePrize onCrusadePrize = delegate {};
	/// <summary>
	/// Handlers receive a single NicePrize.
	/// </summary>
	public delegate void OnCrusadePrize ( NicePrize np );

	public static OnCrusadeUnitsState onCrusadeUnitsState = delegate {};
	public delegate void OnCrusadeUnitsState ();

	public static OnCrusadesStartedToday onCrusadesStartedToday = delegate {};
	/// <summary>
	/// Takes one byte count.
	/// </summary>
	public delegate void OnCrusadesStartedToday ( byte crusades_started_today );

	public static OnCrusadePlayerBrigade onCrusadePlayerBrigade = delegate {};
	public delegate void OnCrusadePlayerBrigade ();
}
