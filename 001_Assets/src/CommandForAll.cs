/// <summary>
/// Ushort command codes 995 and 997; no member is zero, so the default matches neither.
/// </summary>
public enum CommandForAll : ushort {
        PING_COMMAND = 995,
		ENABLE_GUI = 997
}
