/*
 * Relays server-side error notifications to client-side listeners. initListeners subscribes six
 * static handlers to ServerEventManagerErrors, and each handler logs the event and re-raises it
 * through ClientEventManagerBase.invoke with the same arguments. onErrorMsg also records a
 * statistics event and prefixes the text with "Server error: ". onLoggedFromAnotherPlace is
 * re-raised on ClientEventManagerMain instead of the errors manager. Nothing fires until
 * initListeners has run.
 */
using UnityEngine;

public class ErrorsModel
{
    /// <summary>
    /// Calling this more than once adds each handler again, so every server error would be logged
    /// and re-raised once per call.
    /// </summary>
    public static void initListeners()
    {
        ServerEventManagerErrors.onErrorMsg += onErrorMsg;
        ServerEventManagerErrors.onErrorPlayerName += onErrorPlayerName;
        ServerEventManagerErrors.onAppVersionError += onAppVersionError;
        ServerEventManagerErrors.onIncorrectParams += onIncorrectParams;
        ServerEventManagerErrors.onNoServerFound += onNoServerFound;
        ServerEventManagerErrors.onLoggedFromAnotherPlace += onLoggedFromAnotherPlace;
    }

    static void onErrorPlayerName(MainModel.SetNameErrorCode error_code)
    {
        Dbg.logFormat("ErrorsModel.onErrorPlayerName( {0} )", error_code);

        ClientEventManagerBase.invoke(ClientEventManagerErrors.onErrorPlayerName, new object[] { error_code });
    }

    static void onAppVersionError(string my_version, string req_version)
    {
        Dbg.logFormat("ErrorsModel.onAppVersionError( my_version {0}, req_version {1} )", my_version, req_version);

        ClientEventManagerBase.invoke(ClientEventManagerErrors.onAppVersionError, new object[] { my_version, req_version });
    }

    static void onIncorrectParams(ServerConst.ServerKind skind)
    {
        Dbg.logFormat("ErrorsModel.onIncorrectParams()");

        ClientEventManagerBase.invoke(ClientEventManagerErrors.onIncorrectParams, new object[] { skind });
    }

    static void onNoServerFound()
    {
        Dbg.logFormat("ErrorsModel.onNoServerFound()");

        ClientEventManagerBase.invoke(ClientEventManagerErrors.onNoServerFound, new object[] { });
    }

    static void onLoggedFromAnotherPlace()
    {
        Dbg.log("ErrorsModel.onLoggedFromAnotherPlace()", true);

        ClientEventManagerBase.invoke(ClientEventManagerMain.loggedFromAnotherPlace, new object[] { });
    }

    static void onErrorMsg(string err)
    {
        Dbg.log("ErrorsModel.onErrorMsg()", true);

        MyStatistics.trackEvent(StatisticsId.serverErrorMsg, err);

        ClientEventManagerBase.invoke(ClientEventManagerErrors.onErrorMsg, "Server error: " + err);
    }
}
