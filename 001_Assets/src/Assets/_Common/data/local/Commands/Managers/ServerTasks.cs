/// <summary>
/// Holds no commands, only an empty public constructor.
/// </summary>
public class ServerTasks
{
    public ServerTasks() {}
}
