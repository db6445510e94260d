public class ServerEventManagerErrors {
    public delegate void OnErrorMsg(string msg);
    public static OnErrorMsg onErrorMsg = delegate { return; };

    public delegate void OnErrorPlayerName(MainModel.SetNameErrorCode error_code);
    public static OnErrorPlayerName onErrorPlayerName = delegate { return; };

    public delegate void OnAppVersionError(string my_version, string req_version);
    public static OnAppVersionError onAppVersionError = delegate { return; };

    public delegate void OnIncorrectParams(ServerConst.ServerKind skind);
    public static OnIncorrectParams onIncorrectParams = delegate { return; };

    public delegate void OnNoServerFound();
    public static OnNoServerFound onNoServerFound = delegate { return; };

    public delegate void OnLoggedFromAnotherPlace();
    public static OnLoggedFromAnotherPlace onLoggedFromAnotherPlace = delegate { return; };
}
