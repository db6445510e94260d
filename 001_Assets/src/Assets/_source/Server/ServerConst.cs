/// <summary>
/// Maps the current server id in ViewerConsts.cur_server_id to the main host and port, the logs
/// port and the chat port, and holds the fixed mind, logs and support endpoints. Every host passes
/// through hostFromSetting, so one environment variable can point all of them at another host while
/// each keeps its port, and ports come straight from the constants. isCurServerDevTest and chatPort
/// accept the same six ids.
/// </summary>
public class ServerConst
{
    private const string MIND_IP_DEV = "203.0.113.10";
    private const string MIND_IP_PROD = "203.0.113.20";
    private const string LOGS_IP = "203.0.113.10";
    private const string SUPPORT_IP = "203.0.113.10:83";
    private const int MIND_PORT_DEV = 24200;
    private const int MIND_PORT_PRODUCTION = 23000;

    private static string MAIN_IP_PRODUCTION        = "203.0.113.30";
    private static string MAIN_IP_DEV               = "203.0.113.10";
    private static string MAIN_IP_TESTERS           = "203.0.113.10";
    private static string MAIN_IP_WELVANO       = "203.0.113.10";
    private static string MAIN_IP_ZALSANIX    = "203.0.113.10";
    private static string MAIN_IP_LANROVEL          = "203.0.113.10";
    private static string MAIN_IP_BRADATIX           = "203.0.113.10";

    
     


    private static int MAIN_PORT_PRODUCTION = 21400;
    private static int MAIN_PORT_DEV = 24400;
    private static int MAIN_PORT_TESTERS = 25400;
    private static int MAIN_PORT_WELVANO = 21400;
    private static int MAIN_PORT_ZALSANIX = 22400;
    private static int MAIN_PORT_LANROVEL = 23400;
    private static int MAIN_PORT_BRADATIX = 26400;
    /// <summary>
    /// Several members are aliases that share a value with an earlier member, so only 0 to 7 are
    /// distinct ids, and a switch lists just one name for each.
    /// </summary>
    public enum ServerID: uint 
    {
        SERVER_TYPE_PRODUCTION  = 0,
        SERVER_WELVANO      = 1,
        SERVER_ZALSANIX   = 2,
        SERVER_LANROVEL         = 3,
        SERVER_DEV              = 4,
        SERVER_TESTERS          = 5,
        SERVER_BRADATIX          = 6,
        SERVER_TYPE_SIMULATOR   = 7,
        SERVER_LESHKAPROFY      = SERVER_WELVANO,
        SERVER_OLEKSIIKHARKOV   = SERVER_ZALSANIX,
        SERVER_SERGYTSX         = SERVER_LANROVEL,
        SERVER_ADONIDI          = SERVER_BRADATIX,
    }
    
    /// <summary>
    /// Cast to byte as the socket key in ServerConnector and to int in conectedServerId, this runs
    /// from MAIN at 0 to CHAT at 4.
    /// </summary>
    public enum ServerKind
    {
        MAIN = 0,
        TEST_MIND,
        PROD_MIND,
        BATTLE,
        CHAT,
    }

    public static string theDevMindIP()
    {
        return hostFromSetting(MIND_IP_DEV);
    }

    public static int theDevMindPort()
    {
        return MIND_PORT_DEV;
    }

    public static string theProdMindIP()
    {
        return hostFromSetting(MIND_IP_PROD);
    }

    public static int theProdMindPort()
    {
        return MIND_PORT_PRODUCTION;
    }

    public static string mainIP()
    {
        return hostFromSetting(mainIPOfCode());
    }

    static string mainIPOfCode()
    {
        // An id with no case, such as SERVER_TYPE_SIMULATOR, falls back to the dev host.
        switch (ViewerConsts.cur_server_id) {
            case ServerID.SERVER_TYPE_PRODUCTION:   return MAIN_IP_PRODUCTION;
            case ServerID.SERVER_WELVANO:       return MAIN_IP_WELVANO;
            case ServerID.SERVER_ZALSANIX:    return MAIN_IP_ZALSANIX;
            case ServerID.SERVER_LANROVEL:          return MAIN_IP_LANROVEL;
            case ServerID.SERVER_DEV:               return MAIN_IP_DEV;
            case ServerID.SERVER_TESTERS:           return MAIN_IP_TESTERS;
            case ServerID.SERVER_BRADATIX:           return MAIN_IP_BRADATIX;
            default:                                return MAIN_IP_DEV;
        }
    }

    public static int mainPort()
    {
        // Follows the same case order as mainIPOfCode; for example SERVER_TESTERS gives 25400, and
        // an unlisted id falls back to 24400.
        switch (ViewerConsts.cur_server_id) {
            case ServerID.SERVER_TYPE_PRODUCTION:   return MAIN_PORT_PRODUCTION;
            case ServerID.SERVER_WELVANO:       return MAIN_PORT_WELVANO;
            case ServerID.SERVER_ZALSANIX:    return MAIN_PORT_ZALSANIX;
            case ServerID.SERVER_LANROVEL:          return MAIN_PORT_LANROVEL;
            case ServerID.SERVER_DEV:               return MAIN_PORT_DEV;
            case ServerID.SERVER_TESTERS:           return MAIN_PORT_TESTERS;
            case ServerID.SERVER_BRADATIX:           return MAIN_PORT_BRADATIX;
            default:                                return MAIN_PORT_DEV;
        }
    }

    public static string logsIP()
    {
        return hostFromSetting(LOGS_IP);
    }

    public static string supportIP()
    {
        return hostFromSetting(SUPPORT_IP);
    }

    private static int LOGS_PORT_DEV = 24600;
    private static int LOGS_PORT_PRODUCTION = 20600;
    public static int logsPort()
    {
        // For example, SERVER_DEV gives 24600 and SERVER_TYPE_PRODUCTION gives 20600.
        return isCurServerDevTest() ? LOGS_PORT_DEV : LOGS_PORT_PRODUCTION;
    }

    public static int chatPort()
    {
        // The six dev/test ids share 26700, while production, the simulator and any unlisted id
        // give 0.
        switch (ViewerConsts.cur_server_id) {
        case ServerID.SERVER_WELVANO:
        case ServerID.SERVER_ZALSANIX:
        case ServerID.SERVER_LANROVEL:
        case ServerID.SERVER_DEV:
        case ServerID.SERVER_TESTERS:
        case ServerID.SERVER_BRADATIX:
            return 26700;
        default:
            return 0;
        }
    }

    public static bool isCurServerDevTest()
    {
        // False for SERVER_TYPE_PRODUCTION, SERVER_TYPE_SIMULATOR and any unlisted value. The
        // connector uses it to silence prod mind errors and to fall back to the test mind.
        switch (ViewerConsts.cur_server_id) {
        case ServerID.SERVER_WELVANO:
        case ServerID.SERVER_ZALSANIX:
        case ServerID.SERVER_LANROVEL:
        case ServerID.SERVER_DEV:
        case ServerID.SERVER_TESTERS:
        case ServerID.SERVER_BRADATIX:
            return true;
        default:
            return false;
        }
    }

    // GAME_SERVER_HOST (e.g. 127.0.0.1), when set, points an address the code names ("ip", "ip:port" or "http://ip[:port]/path") at that host; the port stays
    public static string hostFromSetting(string address)
    {
        string host = System.Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
        return string.IsNullOrEmpty(host) ? address : System.Text.RegularExpressions.Regex.Replace(address, "^([a-z]+://)?[^/:]+", "${1}" + host);
    }

    public static bool isCurServerBetaZero()
    {
        // 100 matches none of the named ServerID members, so this is false for every named id.
        return ViewerConsts.cur_server_id == (ServerID)100;
    }
}
