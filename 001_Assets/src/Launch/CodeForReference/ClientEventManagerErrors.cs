/// <summary>
/// Declares the static error events as delegate fields that start empty. Each one passes its
/// handlers the details named in its signature.
/// </summary>
public class ClientEventManagerErrors : ClientEventManagerBase {
	public static OnErrorMsg onErrorMsg = delegate {};
	public delegate void OnErrorMsg ( string msg );

	public static OnErrorPlayerName onErrorPlayerName = delegate {};
	public delegate void OnErrorPlayerName ( MainModel.SetNameErrorCode error_code );

	public static OnAppVersionError onAppVersionError = delegate {};
	/// <summary>
	/// Takes two strings in this order: the client's version first, then the required one.
	/// </summary>
	public delegate void OnAppVersionError ( string my_version, string req_version );

	public static OnIncorrectParams onIncorrectParams = delegate {};
	public delegate void OnIncorrectParams ( ServerConst.ServerKind skind );

	public static OnNoServerFound onNoServerFound = delegate {};
	public delegate void OnNoServerFound ();
}
