// Commands of the mind server (it tells the client which main server to connect to).
// The client sends 1 (hello, ServerMind.sendMindHandshake) and 2 (all servers, ServerMind.sendGetAllServersInfo).
public enum MindCmd : ushort {
        CMD_HELLO_RESULT = 1,
        CMD_GET_ALL_SERVERS = 2,
        CMD_NO_SERVER_FOUND = 3,
        CMD_CLIENT_VERSION_MISMATCH = (ushort)CommandFromServer.APP_VERSION_ERROR,
        CMD_INCORRECT_PARAMS = (ushort)CommandFromServer.INCORRECT_PARAMS
}
