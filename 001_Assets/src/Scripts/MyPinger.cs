/*
 * Measures ICMP echo round-trip time to an IPv4 address on a background thread. doPing creates a
 * new MyPinger per call and opens a raw ICMP socket. It sends one echo request and waits up to
 * PING_TIMEOUT ms for the receive callback to signal a matching reply, then closes the socket. The
 * callback receives the elapsed milliseconds or -1, plus true when no other doPing thread is still
 * counted as running.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class MyPinger
{
    /// <summary>
    /// Milliseconds.
    /// </summary>
    public const int PING_TIMEOUT = 2000;

    /// <summary>
    /// Shared by all doPing threads and changed only through Interlocked.
    /// </summary>
    private static int pingers_count = 0;

    private Socket socket;
    private bool is_open;
    private ManualResetEvent read_complete;

    private byte ping_num;

    private readonly byte[] ping_command;
    private readonly byte[] ping_result;

    // init

    private MyPinger()
    {
        // An 8-byte echo request: type 8, code 0, checksum at bytes 2-3, and bytes 4-7, which the
        // reply must echo back.
        ping_command = new byte[8];

        ping_command[0] = 0x8;
        ping_command[1] = 0x0;
        ping_command[2] = 0x0;
        ping_command[3] = 0x0;
        ping_command[4] = 0x01;
        ping_command[5] = 0x00;
        ping_command[6] = 0x00;
        ping_command[7] = 0x00;

        // Room for the 20-byte IPv4 header that the raw socket delivers ahead of the ICMP reply.
        ping_result = new byte[ping_command.Length + 1000];
    }

    // public

    public static void doPing(string ip, Action<int, bool> callback)
    {
        Action action = () =>
        {
            var p = new MyPinger();
            p.open();
            Interlocked.Increment(ref pingers_count);
            TimeSpan ts = TimeSpan.MaxValue;
            try
            {
                ts = p.send(ip, new TimeSpan(0, 0, 0, 0, PING_TIMEOUT));
            }
            catch (Exception) { }
            finally
            {
                p.close();
            }
            int remaining = Interlocked.Decrement(ref pingers_count);

            // Any exception from send, a timeout or a mismatched reply leaves MaxValue and reports
            // -1. The callback runs on this worker thread.
            callback(ts == TimeSpan.MaxValue ? -1 : (int)ts.TotalMilliseconds,   remaining == 0);
        };

        Thread thread = new Thread(action.Invoke);
        thread.Start();
    }

    // private

    private void callBack(IAsyncResult result)
    {
        // Ignores completions that arrive after close.
        if (!is_open)
        {
            return;
        }
        try
        {
            socket.EndReceive(result);
        }
        catch (Exception) { }
        read_complete.Set();
    }

    private void close()
    {
        is_open = false;
        socket.Close();
        read_complete.Close();
    }

    private void open()
    {
        socket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.Icmp);
        is_open = true;
        read_complete = new ManualResetEvent(false);
    }

    private TimeSpan send(string address, TimeSpan timeout)
    {
        // Discards queued datagrams so an earlier reply is not taken for this one.
        while (socket.Available > 0)
        {
            socket.Receive(ping_result, Math.Min(socket.Available, ping_result.Length), SocketFlags.None);
        }
        read_complete.Reset();

        DateTime dt = DateTime.Now;

        // The sequence byte wraps from 255 to 0.
        ping_command[6] = ping_num++;     // Update sequence
        setChecksum(ping_command);

        EndPoint ep = new IPEndPoint(IPAddress.Parse(address), 0);
        socket.SendTo(ping_command, ep);
        socket.BeginReceive(ping_result, 0, ping_result.Length, SocketFlags.None, callBack, null);


        if (read_complete.WaitOne(timeout, false))
        {
            // Byte 20 is the ICMP type after the IPv4 header and must be 0, an echo reply; bytes
            // 24-27 must equal the sent bytes 4-7.
            if (ping_result[20] == 0 && ping_command[4] == ping_result[24] && ping_command[5] == ping_result[25] && ping_command[6] == ping_result[26] && ping_command[7] == ping_result[27])
            {
                // Elapsed time counts from before the checksum and SendTo.
                return DateTime.Now.Subtract(dt);
            }
        }

        return TimeSpan.MaxValue;
    }

    private void setChecksum(byte[] tel)
    {
        tel[2] = 0;     // Make sure checksum field is 0
        tel[3] = 0;
        // Internet checksum. With sequence 0 the words sum to 0x0008 + 0 + 0x0001 + 0 = 9, with no
        // carry to fold. ~9 has low 16 bits 0xFFF6, which is stored as F6 FF.
        uint chk = 0;
        for (int i = 0; i < ping_command.Length; i += 2)
        {
            chk += BitConverter.ToUInt16(ping_command, i);
        }
        // Adds the carry above bit 15 back in once.
        chk = (chk & 0xffff) + (chk >> 16);
        chk = ~chk;
        tel[2] = (byte)chk;     // Checksum is written in Little-Endian format (least significant byte first)
        tel[3] = (byte)(chk >> 8);
    }
}
