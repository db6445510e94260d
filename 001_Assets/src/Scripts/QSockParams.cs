/*
 * Settings for one QSock, stored as given to the constructor.
 */
using System.Collections.Generic;

public class QSockParams
{
    public byte qsock_id;

    /// <summary>
    /// Exclusive bound: Token kills the connection on a command at or above it, and QSockHandlers
    /// sizes its table with it.
    /// </summary>
    public ushort max_command;

    public ushort handshake_response_command;

    /// <summary>
    /// Zero disables GUI blocking and answer tracking; a null list below means no exclusions.
    /// </summary>
    public ushort command_enable_gui;

    public List<ushort> commands_dont_wait_answer;

    public List<ushort> commands_dont_log;

    public QSockParams(byte qsock_id, ushort max_command, ushort handshake_response_command, ushort command_enable_gui,
                                    List<ushort> commands_dont_log = null, List<ushort> commands_dont_wait_answer = null)
    {
        this.qsock_id = qsock_id;
        this.max_command = max_command;
        this.handshake_response_command = handshake_response_command;
        this.command_enable_gui = command_enable_gui;
        this.commands_dont_log = commands_dont_log;
        this.commands_dont_wait_answer = commands_dont_wait_answer;
    }
}
