public class ServerEventManagerCrusade {
    public delegate void OnCrusadeWonCount(byte crusade_idx);
    public static OnCrusadeWonCount onCrusadeWonCount = delegate { return; };

    public delegate void OnCrusadePrize(NicePrize np);
    public static OnCrusadePrize onCrusadePrize = delegate { return; };

    public delegate void OnCrusadeUnitsState();
    public static OnCrusadeUnitsState onCrusadeUnitsState = delegate { return; };

    public delegate void OnCrusadesStartedToday(byte crusades_started_today);
    public static OnCrusadesStartedToday onCrusadesStartedToday = delegate { return; };

    public delegate void OnCrusadePlayerBrigade();
    public static OnCrusadePlayerBrigade onCrusadePlayerBrigade = delegate { return; };
}
