public class ClientEventManagerTop : ClientEventManagerBase {
	public static OnTopInfo onTopInfo = delegate {};
	public delegate void OnTopInfo ();
}
