/// <summary>
/// Decides feature access from the tester group saved locally: chat opens for ALPHA and BETAZERO
/// testers, support only for ALPHA, and a non-tester gets chat only on the beta-zero server and
/// never gets support.
/// </summary>
public class MyTesting {
    public static bool isChatAvailable() {
        if( amIDev() ) {
            return true;
        }
        else if( amITester() ) {
            // A tester's answer depends only on the group; the server check below is reached only
            // by non-testers.
            switch( LocalSave.testerGroupId ) {
                case TesterGroupId.ALPHA:
                case TesterGroupId.BETAZERO:
                    return true;
                default:
                    return false;
            }
        }

        if( ServerConst.isCurServerBetaZero() ) {
            return true;
        }

        return false;
    }
    public static bool isSupportAvailable() {
        if( amIDev() ) {
            return true;
        }
        else if( amITester() ) {
            switch( LocalSave.testerGroupId ) {
                case TesterGroupId.ALPHA:
                    return true;
                default:
                    return false;
            }
        }

        if( ServerConst.isCurServerBetaZero() ) {
            return false;
        }

        return false;
    }
	public static bool amIDev() {
        return false;
    }
    public static bool amITester() {
        return LocalSave.testerGroupId != TesterGroupId.NONE;
    }
}
