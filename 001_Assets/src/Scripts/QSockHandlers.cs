/// <summary>
/// Dispatch table that maps command numbers 1 to max_command-1 to delegates parsing that command's
/// payload from a MyBinaryReader. Out-of-range registrations are ignored, and a later registration
/// replaces an earlier one. Unknown or unhandled commands are logged, have up to 1000 bytes dumped,
/// and raise the tokenError event.
/// </summary>
public class QSockHandlers
{
    public delegate void CommandDelegate(MyBinaryReader bytes);

    private CommandDelegate[] handlers;

    public QSockHandlers(ushort max_command)
    {
        handlers = new CommandDelegate[max_command];
    }

    public void addHandler(ushort command, CommandDelegate func)
    {
        if (command <= 0 || command >= handlers.Length)
        {
            return;
        }

        handlers[command] = func;
    }

    public void processCommand(ushort command, MyBinaryReader bytes)
    {
        if (command > 0 && command < handlers.Length && handlers[command] != null)
        {
            CommandDelegate func = handlers[command];
            func(bytes);
        }
        else
        {
            Dbg.logErr("QSockHandlers.processCommand()  unknown command!  ({0})", command);
            bytes.logBytesDbg();

            ClientEventManagerBase.invoke(ClientEventManagerConnect.tokenError);
        }
    }
}
