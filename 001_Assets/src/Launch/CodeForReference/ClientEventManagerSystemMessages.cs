public class ClientEventManagerSystemMessages : ClientEventManagerBase {
	public static OnPresavedSystemMessage onPresavedSystemMessage = delegate {};
	public delegate void OnPresavedSystemMessage ();
}
