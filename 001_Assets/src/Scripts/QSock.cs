/*
 * Manages one numbered client connection on top of SocketBase: connecting, sending commands and
 * routing each incoming command to QSockHandlers. It tracks whether the handshake response has
 * arrived. When command_enable_gui is non-zero, it reports commands to QSockTimers so the GUI can
 * be blocked while answers are outstanding. QSockTimers can request a disconnect, and a socket
 * close reported through SockBaseHandlers stops all timers.
 */
using ServerLib;

public class QSock
{
    private readonly QSockParams par;
    private readonly QSockHandlers hh;
    private readonly SockBaseHandlers sockbase_handlers;

    private readonly QSockTimers timers;

    private SocketBase socbase;

    /// <summary>
    /// Set only when handshake_response_command arrives and cleared on connect and disconnect;
    /// until it is set, callPrivate refuses unforced sends.
    /// </summary>
    public bool connected_and_handshaked;

    // init

    internal QSock(QSockParams par, QSockHandlers hh, SockBaseHandlers sockbase_handlers)
    {
        this.par = par;
        this.hh = hh;
        this.sockbase_handlers = sockbase_handlers;

        timers = new QSockTimers(par.qsock_id, par.command_enable_gui != 0);
        timers.disconnect_request += onDisconnectRequest;

        sockbase_handlers.qsock_id = par.qsock_id;
        // The subscription is on the shared handlers object, so it outlives each SocketBase
        // created by a reconnect.
        sockbase_handlers.onCloseSocket += timers.stopAllTimers;
    }

    // public

    public int unprocessedCommandCount
    {
        get { return timers.unprocessedCommandCount; }
    }

    public bool isGuiShouldBeBlocked
    {
        get
        {
            // A zero command_enable_gui turns blocking off entirely.
            return connected_and_handshaked && par.command_enable_gui != 0 && unprocessedCommandCount > 0;
        }
    }

    public static void waitForOldThreadDone()
    {
        Token.waitForOldThreadDone();
    }

    // internal - protected

    internal void doConnectPrivate(string ip, int port)
    {
        Dbg.logFormat("QSock.doConnectPrivate( ip {0}  port {1} )   qsock_id {2}   client {3}", ip, port, par.qsock_id, socbase);

        // A reconnect resets the flag and timers first, so the new connection must handshake again
        // before unforced calls pass.
        connected_and_handshaked = false;
        timers.resetAll();

        if (socbase != null)
        {
            socbase.makeDead();
        }

        socbase = new SocketBase(onCommand, sockbase_handlers, par.max_command, par.qsock_id);
        socbase.tryToConnect(ip, port);
    }

    public void disconnect()
    {
        Dbg.logFormat("QSock.disconnect()  client {0}   qsock_id {1}", socbase, par.qsock_id);

        timers.stopAllTimers();
        connected_and_handshaked = false;
        if (socbase != null) socbase.CloseSocket();
    }

    internal bool callPrivate(ushort command, ByteArray bytes, bool force = false)
    {
        if (socbase == null)
        {
            return false;
        }

        // force lets a command out before the handshake response arrives, but socbase must still
        // exist.
        if (!connected_and_handshaked && !force)
        {
            return false;
        }

        if (shouldWaitForAnswer(command))
        {
            // Timers are told before the bytes go out, so a fast answer finds its command already
            // registered.
            timers.commandSent(command);
        }

        if (bytes != null)
        {
            socbase.sendCommand(command, bytes.memoryStream());
        }
        else
        {
            socbase.sendCommandNoData(command);
        }

        return true;
    }

    // private

    private void onCommand(ushort command, MyBinaryReader bytes)
    {
        Dbg.log(string.Format("QSock.onCommand( command {0} )   qsock_id {1}  client {2}", command, par.qsock_id, socbase), commandShouldBeLogged(command));

        if (socbase == null)
        {
            return;
        }

        if (command == par.handshake_response_command)
        {
            // Set before dispatch, so the handler for the handshake response can already make
            // normal calls.
            connected_and_handshaked = true;
        }

        if (command == par.command_enable_gui)
        {
            // Each command_enable_gui message marks one outstanding command as processed.
            timers.commandProcessedOnServer();
        }

        timers.onAnyCommand();

        hh.processCommand(command, bytes);
    }

    private void onDisconnectRequest()
    {
        Dbg.logFormat("QSock.onDisconnectRequest()   qsock_id {0}", par.qsock_id);
        disconnect();
    }

    private bool commandShouldBeLogged(ushort command)
    {
        // A null list means every command is logged.
        if (par.commands_dont_log == null)
        {
            return true;
        }

        return !par.commands_dont_log.Contains(command);
    }

    private bool shouldWaitForAnswer(ushort command)
    {
        // Zero disables answer tracking; a null exclusion list makes every command wait.
        if (par.command_enable_gui == 0)
        {
            return false;
        }

        if (par.commands_dont_wait_answer == null)
        {
            return true;
        }

        return !par.commands_dont_wait_answer.Contains(command);
    }
}
