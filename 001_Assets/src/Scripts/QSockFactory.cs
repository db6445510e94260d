/*
 * Keeps one QSock per byte id in a static dictionary and forwards connect, call and disconnect
 * requests to it by id. An id can be registered only once. Unknown ids are logged and ignored, and
 * call returns false for them. isGuiShouldBeBlocked is true if any registered connection wants the
 * GUI blocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ServerLib;

public static class QSockFactory
{
    private static readonly Dictionary<byte, QSock> connections = new Dictionary<byte, QSock>();

    public static bool isGuiShouldBeBlocked
    {
        get { return connections.Any(pair => pair.Value != null && pair.Value.isGuiShouldBeBlocked); }
    }

    // create

    public static void createQSock(QSockParams par, QSockHandlers hh, SockBaseHandlers socbase_handlers)
    {
        // The QSock is built first; disconnectOld then throws for an id already present, so an
        // existing entry is never replaced.
        var old = new QSock(par, hh, socbase_handlers);
        disconnectOld(par.qsock_id);
        connections[par.qsock_id] = old;
    }

    // get

    public static QSock getQSock(byte qsock_id)
    {
        if (!connections.ContainsKey(qsock_id))
        {
            return null;
        }
        return connections[qsock_id];
    }

    // con

    public static void doConnect(byte qsock_id, string ip, int port)
    {
        QSock qsock = getQSock(qsock_id);
        if (qsock == null)
        {
            Dbg.logErr("QSockFactory.initQSock() No QSock connection with id {0} found!", qsock_id);
            return;
        }
        qsock.doConnectPrivate(ip, port);
    }

    public static void disconnectAll()
    {
        Dbg.log("QSockFactory.disconnectAll()");

        // Only disconnects; entries stay registered, so the same ids can reconnect through
        // doConnect.
        foreach (QSock qsock in connections.Select(p => p.Value))
        {
            qsock.disconnect();
        }
    }

    // call

    public static bool call(byte qsock_id, ushort command, ByteArray bytes, bool force = false)
    {
        QSock qsock = getQSock(qsock_id);
        if (qsock == null)
        {
            Dbg.logErr("QSockFactory.call() No QSock connection with id {0} found!", qsock_id);
            return false;
        }

        return qsock.callPrivate(command, bytes, force);
    }

    // private

    private static void disconnectOld(byte qsock_id)
    {
        QSock qsock_old = getQSock(qsock_id);
        if (qsock_old != null)
        {
            throw new Exception("QSockFactory.disconnectOld()   old != null");
        }
    }
}
