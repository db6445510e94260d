/*
 * Reassembles framed commands from received bytes and hands each complete frame to
 * command_processor. addData appends incoming bytes to a buffer. processData parses from was_pos
 * as many complete frames as are buffered, rewinds to a frame's start when it is still incomplete,
 * and clears the buffer once everything is consumed. A bad command number, an oversize length, a
 * handler throwing anything but IOException, or a handler reading the wrong byte count marks the
 * token dead, and no further frames are delivered. Both calls hold one lock shared by every Token.
 */
using System.IO;

namespace ServerLib
{
    internal sealed class Token
    {
        public delegate void CommandProcessorDelegate(ushort command, MyBinaryReader data);

        public delegate void ErrorSenderDelegate(string s);

        public readonly byte qsock_id;
        /// <summary>
        /// Largest accepted payload: 262144 bytes.
        /// </summary>
        private const uint MAX_COMMAND_LENGTH = 256 * 1024;

        /// <summary>
        /// Only the command word; extra header bytes that depend on flags are checked through
        /// CommandFlagsChecker.AdditionalHeaderLength.
        /// </summary>
        private const int HEADER_SIZE = 2; // command

        /// <summary>
        /// Static, so adding and processing on any token serialize against each other and against
        /// waitForOldThreadDone. Handlers run while it is held.
        /// </summary>
        private static readonly object sync = new object();

        private readonly CommandProcessorDelegate command_processor;
        private readonly ErrorSenderDelegate error_sender;

        private readonly ByteArray bytes = new ByteArray();

        private ushort max_command;

        /// <summary>
        /// Offset of the first unparsed byte; each processData pass restarts from here.
        /// </summary>
        private long was_pos;
        private bool is_dead;

        internal Token(CommandProcessorDelegate command_processor, ErrorSenderDelegate error_sender, ushort max_command,
            byte qsock_id)
        {
            this.command_processor = command_processor;
            this.error_sender = error_sender;
            this.max_command = max_command;
            this.qsock_id = qsock_id;
        }

        internal static void waitForOldThreadDone()
        {
            // Entering and leaving at once blocks the caller until whichever thread holds sync
            // finishes its current addData or processData.
            lock (sync)
            {
                Dbg.log("Token.waitForOldThreadDone()   lock entered");
            }
            Dbg.log("Token.waitForOldThreadDone()   lock left");
        }

        internal void addData(byte[] buf, int offset, int count)
        {
            lock (sync)
            {
                Dbg.logFormat("Token.addData()   qsock_id {0}  lock entered", qsock_id);

                MemoryStream ms_bytes = bytes.memoryStream();
                Dbg.logFormat("      before:   ms.Length {0}   ms.Position {1}", ms_bytes.Length, ms_bytes.Position);
                bytes.writeBytes(buf, offset, count);
                Dbg.logFormat("       after:   ms.Length {0}   ms.Position {1}", ms_bytes.Length, ms_bytes.Position);
            }
            Dbg.logFormat("Token.addData()   qsock_id {0}  lock left", qsock_id);
        }

        internal void processData(out bool was_error)
        {
            lock (sync)
            {
                Dbg.logFormat("Token.processData()   qsock_id {0}  lock entered", qsock_id);

                processDataPrivate(out was_error);
            }
            Dbg.logFormat("Token.processData()   qsock_id {0}  lock left\n", qsock_id);
        }

        internal void processDataPrivate(out bool was_error)
        {
            MemoryStream ms = bytes.memoryStream();
            // Resumes at the saved parse point; the previous pass left the stream position at the
            // end.
            ms.Position = was_pos;

            was_error = false;

            Dbg.logFormat("Token.processData()   qsock_id {0}  ms.Length {1}  ms.Position {2}", qsock_id, ms.Length, ms.Position);

            // Fewer than 2 unread bytes: wait for more data.
            if (ms.Position + HEADER_SIZE > ms.Length)
            {
                Dbg.logFormat("   not enough data   (HEADER_SIZE {0},   ms.Position + HEADER_SIZE {1})", HEADER_SIZE, ms.Position + HEADER_SIZE);
                return;
            }

            var reader = new MyBinaryReader(ms);

            while (ms.Position + HEADER_SIZE <= ms.Length)
            {
                if (is_dead)
                {
                    return;
                }

                // Frame start, used to rewind whenever the frame turns out incomplete or
                // unreadable.
                long cmd_start_pos = ms.Position;

                try
                {
                    ushort cmd = reader.ReadUInt16();

                    uint debug_from_server_idx = 0;
                    // Makes sure the optional debug index and the 2- or 4-byte length are buffered
                    // before reading them; a command with neither flag has a 4-byte header in all.
                    if (ms.Position + CommandFlagsChecker.AdditionalHeaderLength(cmd) > ms.Length)
                    {
                        Dbg.logFormat("Token.processData()   qsock_id {0}  ms.Length {1}  ms.Position {2}   not enough data for header", qsock_id, ms.Length, ms.Position);
                        ms.Position = cmd_start_pos;
                        break;
                    }
                    if (CommandFlagsChecker.HasDebugIdx(cmd))
                    {
                        debug_from_server_idx = reader.ReadUInt32();
                    }
                    // Flag bits decide the length width and are stripped before the command is
                    // range-checked and dispatched.
                    uint len = CommandFlagsChecker.IsLongCommand(cmd) ? reader.ReadUInt32() : reader.ReadUInt16();
                    cmd = CommandFlagsChecker.NoFlagsCommand(cmd);

                    Dbg.logFormat("\n------------------   Token.processData()   qsock_id {0}   command received: {1}   len {2}   from_server_idx {3}   ms.Position {4}   ms.Length {5}   was_pos {6}", qsock_id, cmd, len, debug_from_server_idx, ms.Position, ms.Length, was_pos);

                    if (is_dead)
                    {
                        return;
                    }

                    // False means the frame was incomplete, rejected or killed the token; in each
                    // case parsing stops for this pass.
                    if (!processOneCommand(ms, reader, cmd, len, cmd_start_pos, out was_error))
                    {
                        break;
                    }

                    // The buffer is emptied only when parsing ended exactly at its end; otherwise
                    // the parsed prefix stays and was_pos skips past it.
                    if (ms.Position == ms.Length)
                    {

                        bytes.clear();
                        Dbg.logFormat("Token.processData()  bytes CLEARED.   qsock_id {0}   ms.Position {1}   ms.Length {2}   was_pos {3}", qsock_id, ms.Position, ms.Length, was_pos);
                        break;

                    }
                }
                catch (IOException e)
                {
                    // An IOException from reading the header, or rethrown from the handler,
                    // rewinds to the frame start so was_pos points at that frame.
                    Dbg.logErr("Token.processData()  err: {0}", e.Message);
                    ms.Position = cmd_start_pos;
                    reader.enableActionsStoring();
                    break;
                }
            }

            Dbg.logFormat("    qsock_id {0}   ms.Position {1}   ms.Length {2}   was_pos {3}   (before change of Position)", qsock_id, ms.Position, ms.Length, was_pos);

            // Saves where the next pass resumes, then moves the stream position to the end of the
            // buffered data.
            was_pos = ms.Position;
            ms.Position = ms.Length;

            Dbg.logFormat("                   ms.Position {0}   ms.Length {1}   was_pos {2}   (after change)", ms.Position, ms.Length, was_pos);
        }

        private bool processOneCommand(MemoryStream ms, MyBinaryReader reader, ushort command, uint len,
            long cmd_start_pos, out bool was_error)
        {
            Dbg.logFormat("Token.processOneCommand()   qsock_id {0}  command {1}  len {2}", qsock_id, command, len);
            was_error = false;

            // For a command at or above max_command, logBytesDbg consumes up to 1000 bytes from
            // the payload onward, the text goes to error_sender, and the token dies.
            if (command >= max_command)
            {
                Dbg.logErr("   VERY BAD COMMAND {0}   max_command {1}", command, max_command);

                string debug_data = reader.logBytesDbg();
                error_sender(debug_data);

                was_error = true;
                makeDead();
                return false;
            }

            if (len > MAX_COMMAND_LENGTH)
            {
                Dbg.logErr("   BAD COMMAND LENGTH   commnad {0}  length {1} > MAX_COMMAND_LENGTH {2}", command, len, MAX_COMMAND_LENGTH);
                was_error = true;
                makeDead();
                return false;
            }

            // A payload that is not fully buffered is not an error: rewind so the whole frame is
            // parsed again later. E.g. a frame at offset 0 with 7 bytes buffered and a plain
            // command declaring len 10 gives 4 + 10 > 7.
            if (ms.Position + len > ms.Length)
            {
                Dbg.logFormat("   ms.Position + len > ms.Length   ({0} + {1} > {2})", ms.Position, len, ms.Length);
                ms.Position = cmd_start_pos;
                return false;
            }

            // Start of the payload; the handler must leave Position exactly at before + len.
            long before = ms.Position;

            if (is_dead)
            {
                return false;
            }

            try
            {
                command_processor(command, reader);
            }
            catch (IOException e)
            {
                Dbg.logErr("Token.processData()  IOException.   qsock_id {0}  e.Message: {1}  e.StackTrace: {2}  command {3}", qsock_id, e.Message, e.StackTrace, command);
                was_error = true;
                // Rethrown to processDataPrivate, which rewinds to the frame start; the finally
                // below runs first.
                throw e;
            }
            catch (System.Exception e)
            {
                Dbg.logErr("Token.processData()   qsock_id {0}  e.Message: {1}  e.StackTrace: {2}  command {3}", qsock_id, e.Message, e.StackTrace, command);
                was_error = true;
                // Any other handler exception kills the token.
                makeDead();
                return false;
            }
            finally
            {
                // Runs after success and failure alike. E.g. with before 4 and len 10 the handler
                // must stop at 14; stopping at 12 marks the token dead and jumps to 14 so later
                // bytes stay aligned.
                if (ms.Position != before + len)
                {
                    Dbg.logErr("Bad position after parsing:   qsock_id {0}  command {1}   len {2}   bytes read {3}", qsock_id, command, len, ms.Position - before);
                    was_error = true;
                    makeDead();
                    ms.Position = before + len;
                }
            }

            return true;
        }

        public void makeDead()
        {
            // Checked before each frame and again before dispatch, so frames after this point are
            // left unparsed.
            is_dead = true;
        }
    }
}
