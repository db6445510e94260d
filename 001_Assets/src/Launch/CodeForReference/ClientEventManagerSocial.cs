public class ClientEventManagerSocial : ClientEventManagerBase {
	public static OnUserAuthenticationSuccess onUserAuthenticationSuccess = delegate {};
	public delegate void OnUserAuthenticationSuccess ();

	public static OnUserAuthenticationFailed onUserAuthenticationFailed = delegate {};
	public delegate void OnUserAuthenticationFailed ();
}
