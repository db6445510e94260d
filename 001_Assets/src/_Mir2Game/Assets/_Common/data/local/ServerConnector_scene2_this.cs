/*
 * Keeps the list of game servers last received from the main server and chooses which one to
 * connect to. onAllMainServerInfoObtained replaces the whole list from a server message and raises
 * onServerInfosReceived. The selection methods read that list, and getServerInfos drops every
 * connection and reconnects from scratch to fetch it again. lastServerInfoBeforeDisconnect carries
 * the previously connected server across that reconnect, so connectToCurServer can return to it.
 */
using System.Collections.Generic;
using System.Linq;

public static class ServerChooser
{
    /// <summary>
    /// Replaced wholesale, never edited in place, each time a new server list arrives.
    /// </summary>
    private static List<ServerInfo> obtained_server_infos = new List<ServerInfo>();
    /// <summary>
    /// Set only when a connection existed at refresh time; otherwise it keeps its older value.
    /// </summary>
    public static ServerInfo lastServerInfoBeforeDisconnect = null;

    //========================================================
    public static
    void connectToCurServer()
    {
        // With no remembered server, it logs an error and does not try to connect.
        if (lastServerInfoBeforeDisconnect == null)
        {
            Dbg.logErr( "ServerChooser.connectToCurServer()   last_server_id_before_disconect == null" );
            return;
        }

        ServerConnector.saveSelectedServerId_And_Connect( lastServerInfoBeforeDisconnect );
    }


    //========================================================
    public static
    void connectToSelectedServer( int server_id )
    {
        // When no obtained server has this id, srv is null and is passed on as is.
        var srv = obtained_server_infos.FirstOrDefault(x => x.server_id == server_id);
        ServerConnector.saveSelectedServerId_And_Connect( srv );
    }


    //========================================================
    // Есть ли сервер способный обработать пользователя
    public static
    bool hasStartedServer()
    {
        // False on an empty list. A server counts only when it both has a level and reports
        // is_connected.
        return obtained_server_infos.Any( si => si.hasLevel() && si.is_connected );
    }


    //========================================================
    public static
    ServerInfo getRecommendedServerInfo()
    {
        // Result is null when the list is empty or no entry passes canRecommend.
        ServerInfo result = null;
        foreach (var info in obtained_server_infos)
        {
            if (!info.canRecommend()) continue;

            if (result == null)
            {
                result = info;
                continue;
            }

            int sl = result.level;
            int ci = info.level;

            // Highest level wins, and a lower ping breaks a tie in level. Example: A level 2 ping
            // 80, then B level 3 ping 200, then C level 3 ping 50: A is taken, B replaces it on
            // level, and C replaces B on ping. With equal level and ping, the earlier entry stays.
            if (sl < ci)
                result = info;

            else if (sl == ci 
                     && result.ping_time > info.ping_time)
            {
                result = info;
            }
        }

        return result;
    }


    //========================================================
    public static
    ServerInfo getCurrentServerInfo()
    {
        // Null when LocalSave.server_id matches no obtained server.
        return obtained_server_infos.FirstOrDefault( x => x.server_id == LocalSave.server_id );
    }

    
    //========================================================
    public static
    void getServerInfos()
    {
        // The current server is saved before the disconnect below clears the connection.
        if (ServerConnector.currentServerInfo != null)
            lastServerInfoBeforeDisconnect = ServerConnector.currentServerInfo;

        // The flag is raised only for the duration of disconnectAll and cleared before the
        // reconnect starts.
        ServerConnector.system_called_disconnect = true;
        NetworkErrorProcessor.disconnectAll();
        ServerConnector.system_called_disconnect = false;
        // The production id is set before doFullReconnect, so the reconnect starts from that
        // server type.
        ViewerConsts.cur_server_id = ServerConst.ServerID.SERVER_TYPE_PRODUCTION; // Основной -- Костыль для определения, что с какого именно сервера давать войтись
        NetworkErrorProcessor.doFullReconnect();
    }


    //========================================================
    public static
    bool hasLastServer
    {
        get { return !(lastServerInfoBeforeDisconnect == null); }
    }


    //========================================================
    public static
    void onAllMainServerInfoObtained( MyBinaryReader bytes )
    {
        // A single count byte leads the message, so at most 255 servers can be listed.
        byte count = bytes.ReadByte();
        Dbg.logFormat( "ServerChooser.onAllMainServerInfoObtained()   cnt {0}", count );
        var new_info_list = new List<ServerInfo>();
        for (byte i = 0; i < count; ++i)
        {
            var info = new ServerInfo();
            // Each record reads its own full layout from the stream, so records must be read in
            // order.
            info.fromBytesFull( bytes );
            new_info_list.Add( info );
        }

        // The field changes only after all count records are read, and it holds the same list
        // instance that is passed to the event below.
        obtained_server_infos = new_info_list;

        // На случай, если кто подключился к одиму из тестовых серверов через CommandProcessor::tryToReconnect()
        var kinds = new ServerConst.ServerKind[2]{ServerConst.ServerKind.PROD_MIND, ServerConst.ServerKind.TEST_MIND};
        for (int ii = 0; ii < 2; ++ii)
        {
            // Both mind-server kinds are disconnected whether or not either is connected.
            ServerConnector.disconnectFromServer( kinds[ii] );
        }

        ClientEventManagerBase.invoke( ClientEventManagerMain.onServerInfosReceived, new_info_list );
    }
}
