/*
 * Sets up and drives the client's five socket connections: chat, battle, main, and the test and
 * prod mind sockets. init must run first, since it builds each socket once through QSockFactory
 * with its params, base connection callbacks and command handler table; later calls only connect
 * or disconnect a socket by ServerKind. The usual path starts at tryConnectToMain, which reaches a
 * mind socket whose connect callback sends a request. Either the mind's hello reply or a server
 * picked through saveSelectedServerId_And_Connect then sets currentServerInfo, closes both mind
 * sockets and connects the main socket. The shared system_called_disconnect flag lets close
 * callbacks tell a disconnect started here from a lost connection.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ServerConnector
{
    /// <summary>
    /// Read by tryConnectToMain to choose the test mind over the prod mind; nothing in this class
    /// sets it.
    /// </summary>
    public static bool isConnectedToTestServerFromProd { get; set; }

    public static bool isChatConnected
    {
        get {
            // False both when no chat socket has been created yet and when it is connected but has
            // not finished its handshake.
            QSock sock = QSockFactory.getQSock((byte)ServerConst.ServerKind.CHAT);
            return (sock != null) ? sock.connected_and_handshaked : false;
        }
    }

    /// <summary>
    /// Stores the version that later goes into the main and mind handshakes and the version error
    /// events, then creates all five sockets; the connect methods below act on sockets made here.
    /// On a production build the id kept in LocalSave replaces cur_server_id, which in turn steers
    /// ServerConst.mainIP, chatPort and isCurServerDevTest.
    /// </summary>
    public static void init(string version)
    {
        Dbg.logFormat("ServerConnector.init( app version {0} )", version);

        app_version = version;

        initChatServer();
        initBattleServer();
        initMainServer();
        initTestMindServer();
        initProdMindServer();

        if (ViewerConsts.isServerProduction) {
            // The cast goes through uint because ServerID has uint as its underlying type.
            ViewerConsts.cur_server_id = (ServerConst.ServerID)(uint)LocalSave.server_id;
        }
    }

    private static void initChatServer()
    {
        Dbg.logFormat("ServerConnector.initChatServer()");

        List<ushort> skip_commands = new List<ushort>();
        // Chat, battle and main each put LOBBY_CHANGED_TO_BATTLE and PONG on the ignore-error list
        // and leave the skip list empty.
        List<ushort> ignore_error_commands = new List<ushort>();
        ignore_error_commands.Add((ushort)MainCommands.LOBBY_CHANGED_TO_BATTLE);
        ignore_error_commands.Add((ushort)MainCommands.PONG);
        QSockParams qsp = new QSockParams((byte)ServerConst.ServerKind.CHAT, MAX_COMMAND, 1, (ushort)MainCommands.LOBBY_CHANGED_TO_BATTLE, ignore_error_commands, skip_commands);

        ServerLib.SockBaseHandlers qsbh = new ServerLib.SockBaseHandlers();
        // Only the chat socket reports connect failures through connectionFailedChat; battle and
        // main share connectionFailed.
        qsbh.onConnected += onChatServerConnected;
        qsbh.onConnectionError += delegate(string param) {
            ServerEventManagerConnect.connectionFailedChat.Invoke(param);
        };
        qsbh.onSocketError += delegate(string param) {
            ServerEventManagerConnect.socketError.Invoke(param);
        };
        qsbh.onTokenError += delegate() {
            ServerEventManagerConnect.tokenError.Invoke();
        };
        qsbh.onCloseSocket += delegate() {
            // A close that happens while disconnectFromServer holds system_called_disconnect is
            // not reported as a broken chat connection.
            if (!system_called_disconnect) {
                ServerEventManagerConnect.breakConnectionChat.Invoke();
            }
        };

        QSockHandlers qsh = new QSockHandlers(MAX_COMMAND);
        AddingHandlers.addChatHandlers(qsh);

        QSockFactory.createQSock(qsp, qsh, qsbh);
    }

    private static void initBattleServer()
    {
        Dbg.logFormat("ServerConnector.initBattleServer()");

        List<ushort> skip_commands = new List<ushort>();
        List<ushort> ignore_error_commands = new List<ushort>();
        ignore_error_commands.Add((ushort)MainCommands.LOBBY_CHANGED_TO_BATTLE);
        ignore_error_commands.Add((ushort)MainCommands.PONG);
        QSockParams qsp = new QSockParams((byte)ServerConst.ServerKind.BATTLE, MAX_COMMAND, 500, (ushort)MainCommands.LOBBY_CHANGED_TO_BATTLE, ignore_error_commands, skip_commands);

        ServerLib.SockBaseHandlers qsbh = new ServerLib.SockBaseHandlers();
        qsbh.onConnected += onBattleServerConnected;
        qsbh.onConnectionError += delegate(string param) {
            ServerEventManagerConnect.connectionFailed.Invoke(param);
        };
        qsbh.onSocketError += delegate(string param) {
            ServerEventManagerConnect.socketError.Invoke(param);
        };
        qsbh.onTokenError += delegate() {
            ServerEventManagerConnect.tokenError.Invoke();
        };
        // Unlike chat and main, the battle socket also reports a close made through
        // disconnectFromServer, as connectionWithBattleClosedNormally.
        qsbh.onCloseSocket += delegate() {
            if (!system_called_disconnect) {
                ServerEventManagerConnect.breakConnection.Invoke();
            } else {
                ServerEventManagerConnect.connectionWithBattleClosedNormally.Invoke();
            }
        };

        QSockHandlers qsh = new QSockHandlers(MAX_COMMAND);
        AddingHandlers.addBattleHandlers(qsh);

        QSockFactory.createQSock(qsp, qsh, qsbh);
    }

    static void initMainServer()
    {
        Dbg.logFormat("ServerConnector.initMainServer()");

        List<ushort> skip_commands = new List<ushort>();
        List<ushort> ignore_error_commands = new List<ushort>();
        ignore_error_commands.Add((ushort)MainCommands.LOBBY_CHANGED_TO_BATTLE);
        ignore_error_commands.Add((ushort)MainCommands.PONG);
        QSockParams qsp = new QSockParams((byte)ServerConst.ServerKind.MAIN, MAX_COMMAND, 770, (ushort)MainCommands.LOBBY_CHANGED_TO_BATTLE, ignore_error_commands, skip_commands);

        ServerLib.SockBaseHandlers qsbh = new ServerLib.SockBaseHandlers();
        qsbh.onConnected += onMainServerConnected;
        qsbh.onConnectionError += delegate(string param) {
            ServerEventManagerConnect.connectionFailed.Invoke(param);
        };
        qsbh.onSocketError += delegate(string param) {
            ServerEventManagerConnect.socketError.Invoke(param);
        };
        qsbh.onTokenError += delegate() {
            ServerEventManagerConnect.tokenError.Invoke();
        };
        qsbh.onCloseSocket += delegate() {
            if (!system_called_disconnect) {
                ServerEventManagerConnect.breakConnection.Invoke();
            }
        };

        QSockHandlers qsh = new QSockHandlers(MAX_COMMAND);
        AddingHandlers.addHandlers(qsh);

        QSockFactory.createQSock(qsp, qsh, qsbh);
    }

    static void initTestMindServer()
    {
        Dbg.logFormat("ServerConnector.initMindServer()");

        // Mind sockets pass 0 and null where the other sockets pass LOBBY_CHANGED_TO_BATTLE and
        // the two command lists.
        QSockParams qsp = new QSockParams((byte)ServerConst.ServerKind.TEST_MIND, MAX_COMMAND, 2, 0, null, null);

        ServerLib.SockBaseHandlers qsbh = new ServerLib.SockBaseHandlers();
        qsbh.onConnected += delegate() { onMindServerConnected(ServerConst.ServerKind.TEST_MIND); };
        qsbh.onConnectionError += delegate(string param) {
            ServerEventManagerConnect.connectionFailedMind.Invoke(param);
        };
        qsbh.onSocketError += delegate(string param) {
            ServerEventManagerConnect.socketErrorMind.Invoke(param);
        };
        qsbh.onTokenError += delegate() {
            ServerEventManagerConnect.tokenErrorMind.Invoke();
        };
        qsbh.onCloseSocket += delegate() {
            // breakConnectionMind fires on every close, including one made by
            // disconnectFromServer; onConnectionWithTestMindLost then decides by the flag whether
            // breakConnection follows.
            ServerEventManagerConnect.breakConnectionMind.Invoke();
            onConnectionWithTestMindLost();
        };

        QSockHandlers qsh = new QSockHandlers(MAX_COMMAND);
        // onMindServerConnected sends either a handshake or a get-all-servers request; these two
        // handlers take the matching replies, one connecting straight away and one handing the
        // list to ServerChooser.
        qsh.addHandler((ushort)MindCmd.CMD_HELLO_RESULT, onMainServerInfoObtained);
        qsh.addHandler((ushort)MindCmd.CMD_GET_ALL_SERVERS, ServerChooser.onAllMainServerInfoObtained);
        qsh.addHandler((ushort)MindCmd.CMD_CLIENT_VERSION_MISMATCH, onClientVersionMismatchFromTestMind);
        qsh.addHandler((ushort)MindCmd.CMD_NO_SERVER_FOUND, onNoServerFoundOnTestMind);
        // The UInt64 is read and thrown away.
        qsh.addHandler((ushort)MainCommands.PONG, delegate (MyBinaryReader bytes) {bytes.ReadUInt64();});
        qsh.addHandler((ushort)MainCommands.ERROR_MSG, MainHandlers.onErrorMsg);
        qsh.addHandler((ushort)MindCmd.CMD_INCORRECT_PARAMS, onIncorrectParamsFromTestMind);

        QSockFactory.createQSock(qsp, qsh, qsbh);
    }

    static void initProdMindServer()
    {
        Dbg.logFormat("ServerConnector.initMindServer()");

        QSockParams qsp = new QSockParams((byte)ServerConst.ServerKind.PROD_MIND, MAX_COMMAND, 2, 0, null, null);

        ServerLib.SockBaseHandlers qsbh = new ServerLib.SockBaseHandlers();
        qsbh.onConnected += delegate() { onMindServerConnected(ServerConst.ServerKind.PROD_MIND); };
        qsbh.onConnectionError += delegate(string param) {
            ServerEventManagerConnect.connectionFailedMind.Invoke(param);
        };
        qsbh.onSocketError += delegate(string param) {
            ServerEventManagerConnect.socketErrorMind.Invoke(param);
        };
        qsbh.onTokenError += delegate() {
            ServerEventManagerConnect.tokenErrorMind.Invoke();
        };
        qsbh.onCloseSocket += delegate() {
            ServerEventManagerConnect.breakConnectionMind.Invoke();
            onConnectionWithProdMindLost();
        };

        QSockHandlers qsh = new QSockHandlers(MAX_COMMAND);
        qsh.addHandler((ushort)MindCmd.CMD_HELLO_RESULT, onMainServerInfoObtained);
        qsh.addHandler((ushort)MindCmd.CMD_CLIENT_VERSION_MISMATCH, onClientVersionMismatchFromProdMind);
        qsh.addHandler((ushort)MindCmd.CMD_NO_SERVER_FOUND, onNoServerFoundOnProdMind);
        qsh.addHandler((ushort)MindCmd.CMD_GET_ALL_SERVERS, ServerChooser.onAllMainServerInfoObtained);
        qsh.addHandler((ushort)MainCommands.PONG,    delegate (MyBinaryReader bytes) {bytes.ReadUInt64();});// we need this empty handler to prevent disconnect on ping
        qsh.addHandler((ushort)MainCommands.ERROR_MSG, MainHandlers.onErrorMsg);
        qsh.addHandler((ushort)MindCmd.CMD_INCORRECT_PARAMS, onIncorrectParamsFromProdMind);

        QSockFactory.createQSock(qsp, qsh, qsbh);
    }

    /// <summary>
    /// Because the write is queued through ClientEventManagerBase.invoke, LocalSave.server_id may
    /// still hold the old id right after this returns.
    /// </summary>
    static void saveServerIdToLocalSave(int server_id)
    {
        // try to delay saving (LocalSave.server_id) to save extracycles
        ClientEventManagerBase.invoke(delegate() { LocalSave.server_id = server_id; });
    }

    /// <summary>
    /// The port is stored before the null check, so the parameterless overload can reconnect later
    /// even when this call connects nothing. The host is the chosen main server's IP.
    /// </summary>
    public static void connectToChatServer(int chat_port)
    {
        Dbg.logFormat("ServerConnector.connectToChatServer( {0} )", chat_port);

        // Cleared even when no connect follows because currentServerInfo is still null.
        GlobalCache.resetChatPerson();

        last_chat_port = chat_port;

        if (currentServerInfo == null) {
            return;
        }

        QSockFactory.doConnect((byte)ServerConst.ServerKind.CHAT, currentServerInfo.server_ip, chat_port);
    }

    public static void connectToChatServer()
    {
        // 0 means the other overload has never stored a port, so there is nothing to reconnect to.
        if (last_chat_port == 0) {
            return;
        }

        Dbg.logFormat("ServerConnector.connectToChatServer()   last_chat_port {0}", last_chat_port);

        GlobalCache.resetChatPerson();

        // Here the host comes from ServerConst.mainIP, which follows cur_server_id, not from
        // currentServerInfo.
        QSockFactory.doConnect((byte)ServerConst.ServerKind.CHAT, ServerConst.mainIP(), last_chat_port);
    }

    public static void connectToBattleServer()
    {
        Dbg.log("ServerConnector.connectToBattleServer()");

        // CurState.cur_battle_base is read without a null check, so the battle it holds must be
        // set before this call.
        QSockFactory.doConnect((byte)ServerConst.ServerKind.BATTLE, CurState.cur_battle_base.bserver_ip, CurState.cur_battle_base.bserver_port);
    }

    public static void tryConnectToMain()
    {
        Dbg.log("ServerConnector.tryConnectToMain()");

        // Clearing this first makes conectedServerId report the mind kind until a server is known,
        // and makes connectToChatServer(int) store the port without connecting.
        currentServerInfo = null;
        if (isConnectedToTestServerFromProd) {
            connectToTestMindServer();
        } else {
            connectToProdMindServer();
        }
    }

    public static ServerInfo currentServerInfo { get; private set; }

    /// <summary>
    /// Used when a server is picked from a list. It sets the uid from the market id, makes the pick
    /// the current server id so that ServerConst lookups follow it, queues the id save and connects
    /// main.
    /// </summary>
    public static void saveSelectedServerId_And_Connect(ServerInfo selected_server_info)
    {
        MyData.setUidFromMarketId();

        ViewerConsts.cur_server_id = (ServerConst.ServerID)selected_server_info.server_id;

        saveServerIdToLocalSave((int)selected_server_info.server_id);

        currentServerInfo = selected_server_info;

        connectToMainServerPrivate(selected_server_info);
    }

    static void connectToMainServerPrivate(ServerInfo selected_server_info)
    {
        if (selected_server_info == null) {
            Dbg.logErr("ServerConnector.connectToMainServer() no server selected!!");
            return;
        }

        {// this disconnects lost mind sockets
            // Ends the mind step before main connects; disconnectFromServer does nothing for a
            // kind that has no socket.
            disconnectFromServer(ServerConst.ServerKind.TEST_MIND);
            disconnectFromServer(ServerConst.ServerKind.PROD_MIND);
        }

        QSockFactory.doConnect((byte)ServerConst.ServerKind.MAIN, selected_server_info.server_ip, selected_server_info.server_port);
    }

    private static void connectToTestMindServer()
    {
        Dbg.logFormat("ServerConnector.connectToTestMindServer()");

        QSockFactory.doConnect((byte)ServerConst.ServerKind.TEST_MIND, ServerConst.theDevMindIP(), ServerConst.theDevMindPort());
    }

    private static void connectToProdMindServer()
    {
        Dbg.logFormat("ServerConnector.connectToProdMindServer()");

        QSockFactory.doConnect((byte)ServerConst.ServerKind.PROD_MIND, ServerConst.theProdMindIP(), ServerConst.theProdMindPort());
    }

    /// <summary>
    /// system_called_disconnect is raised around the disconnect so that close callbacks running
    /// during it treat the close as intended, then it is reset straight away.
    /// </summary>
    public static void disconnectFromServer(ServerConst.ServerKind kind)
    {
        Dbg.logFormat("ServerConnector.disconnectFromSock( kind {0} )", kind);

        QSock qsock = QSockFactory.getQSock((byte)kind);
        if (qsock == null) {
            return;
        }

        system_called_disconnect = true;
        qsock.disconnect();
        system_called_disconnect = false;
    }

    /// <summary>
    /// Before server info is known, this gives the last connected mind kind as an int, for example
    /// PROD_MIND gives 2, or MAIN's 0 when no mind has connected. After that it gives the chosen
    /// server's id.
    /// </summary>
    public static int conectedServerId
    {
        get
        {
            if (currentServerInfo == null) {
                return (int)connected_kind;                
            }
            return currentServerInfo.server_id;
        }
    }

    /// <summary>
    /// Reads the server the mind assigned, closes both mind sockets, queues the id save and
    /// connects main. Unlike saveSelectedServerId_And_Connect, it leaves cur_server_id as it was.
    /// </summary>
    static void onMainServerInfoObtained(MyBinaryReader bytes)
    {
        currentServerInfo = new ServerInfo();
        currentServerInfo.fromBytes(bytes);

        Dbg.logFormat("ServerConnector.onMainServerInfoObtained()  currentServerInfo {0}", currentServerInfo.ToString());

        disconnectFromServer(ServerConst.ServerKind.PROD_MIND);
        disconnectFromServer(ServerConst.ServerKind.TEST_MIND);

        saveServerIdToLocalSave(currentServerInfo.server_id);

        connectToMainServerPrivate(currentServerInfo);
    }

    static void onClientVersionMismatchFromTestMind(MyBinaryReader bytes)
    {
        // The body is read in order: the needed version string, then a signed match byte that is
        // only logged for the test mind.
        string needed_ver = bytes.ReadString();
        sbyte match = bytes.ReadSByte();

        Dbg.logFormat("ServerConnector.onClientVersionMismatchFromTestMind()   needed ver {0}  match {1}", needed_ver, match);
        disconnectFromServer(ServerConst.ServerKind.TEST_MIND);
        ServerEventManagerErrors.onAppVersionError.Invoke(app_version, needed_ver);

    }

    static void onNoServerFoundOnTestMind(MyBinaryReader bytes)
    {
        Dbg.logWarning("ServerConnector.onNoServerFoundOnTestMind()");

        disconnectFromServer(ServerConst.ServerKind.TEST_MIND);
        ServerEventManagerErrors.onNoServerFound.Invoke();
    }

    static void onIncorrectParamsFromTestMind(MyBinaryReader bytes)
    {
        Dbg.logWarning("ServerConnector.onIncorrectParamsFromTestMind()");

        disconnectFromServer(ServerConst.ServerKind.TEST_MIND);
        ServerEventManagerErrors.onIncorrectParams.Invoke(ServerConst.ServerKind.TEST_MIND);
    }

    /// <summary>
    /// The match byte chooses the outcome. For example, match 1 raises onAppVersionError, while
    /// match 0 or below switches cur_server_id to SERVER_TESTERS and tries the test mind. A
    /// dev/test server id stops after the disconnect.
    /// </summary>
    static void onClientVersionMismatchFromProdMind(MyBinaryReader bytes)
    {
        string needed_ver = bytes.ReadString();
        sbyte match = bytes.ReadSByte();

        Dbg.logFormat("ServerConnector.onClientVersionMismatchFromProdMind()   needed ver {0}  match {1}", needed_ver, match);
        disconnectFromServer(ServerConst.ServerKind.PROD_MIND);

        if (ServerConst.isCurServerDevTest()) {
            return;
        }

        if (match > 0) {
            ServerEventManagerErrors.onAppVersionError.Invoke(app_version, needed_ver);
        } else {
            ViewerConsts.cur_server_id = ServerConst.ServerID.SERVER_TESTERS;
            connectToTestMindServer();
        }

    }

    /// <summary>
    /// With a dev/test server id the disconnect is the only effect; otherwise the UI hears
    /// onNoServerFound.
    /// </summary>
    static void onNoServerFoundOnProdMind(MyBinaryReader bytes)
    {
        Dbg.logWarning("ServerConnector.onNoServerFoundOnProdMind()");

        disconnectFromServer(ServerConst.ServerKind.PROD_MIND);
        if (ServerConst.isCurServerDevTest()) {
            return;
        }

        ServerEventManagerErrors.onNoServerFound.Invoke();
    }

    /// <summary>
    /// The same rule as above applies: prod mind errors are raised only for ids that are not
    /// dev/test.
    /// </summary>
    static void onIncorrectParamsFromProdMind(MyBinaryReader bytes)
    {
        Dbg.logWarning("ServerConnector.onIncorrectParamsFromProdMind()");

        disconnectFromServer(ServerConst.ServerKind.PROD_MIND);
        if (ServerConst.isCurServerDevTest()) {
            return;
        }

        ServerEventManagerErrors.onIncorrectParams.Invoke(ServerConst.ServerKind.PROD_MIND);
    }

    /// <summary>
    /// Records which mind socket connected, for conectedServerId. Production builds request the
    /// full server list; other builds send a handshake carrying app_version.
    /// </summary>
    private static void onMindServerConnected(ServerConst.ServerKind kind)
    {
        Dbg.log("ServerConnector.onMindServerConnected()");

        connected_kind = kind;

        if (ViewerConsts.isServerProduction) {
            ServerMind.sendGetAllServersInfo(kind);
        } else {
            ServerMind.sendMindHandshake(kind, app_version);
        }
    }

    static void onMainServerConnected()
    {
        Dbg.log("ServerConnector.onMainServerConnected()");

        // This callback, like the battle and chat ones below, only starts the socket's handshake;
        // replies go to the handler table built in init.
        ServerMain.sendMainHandshake(app_version);
    }

    static void onBattleServerConnected()
    {
        Dbg.log("ServerConnector.onBattleServerConnected()");
        BattleModel.battleServerHandshake();
    }

    static void onChatServerConnected()
    {
        Dbg.log("ServerConnector.onChatServerConnected()");

        ServerChat.sendChatHandshake();
    }

    static void onConnectionWithTestMindLost()
    {
        Dbg.logFormat("ServerConnector.onConnectionWithTestMindLost()   currentServerInfo != null {0}", currentServerInfo != null);

        // Raises breakConnection only for closes that happen outside disconnectFromServer;
        // breakConnectionMind has already fired in the close callback.
        if (!system_called_disconnect) {
            ServerEventManagerConnect.breakConnection.Invoke();
        }
    }

    static void onConnectionWithProdMindLost()
    {
        Dbg.logFormat("ServerConnector.onConnectionWithProdMindLost()   currentServerInfo != null {0}", currentServerInfo != null);

        // On a dev/test server id, any prod mind close, including one made by
        // disconnectFromServer, moves on to the test mind instead of raising breakConnection.
        if (ServerConst.isCurServerDevTest()) {
            connectToTestMindServer();
            return;
        }

        if (!system_called_disconnect) {
            ServerEventManagerConnect.breakConnection.Invoke();
        }
    }

    /// <summary>
    /// Passed to every QSockParams and QSockHandlers created in init.
    /// </summary>
    static ushort MAX_COMMAND = 2000;
    /// <summary>
    /// Public and shared by all five sockets; in this class only disconnectFromServer sets it, and
    /// only for the length of one disconnect call.
    /// </summary>
    public static bool system_called_disconnect = false;
    /// <summary>
    /// Stays empty until init stores the app version.
    /// </summary>
    static string app_version = string.Empty;

    /// <summary>
    /// Starts as MAIN so that conectedServerId gives 0 before any mind socket connects.
    /// </summary>
    static ServerConst.ServerKind connected_kind = ServerConst.ServerKind.MAIN;

    /// <summary>
    /// 0 means no chat port has been stored yet.
    /// </summary>
    static int last_chat_port = 0;
}
