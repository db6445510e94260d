/// <summary>
/// Reads a presaved system message, then raises a parameterless event.
/// </summary>
public static class SystemMessageHandlers
{
  public static void onPresavedSystemMessage(MyBinaryReader bytes)
  {
    ParseSystemMessage.parsePresavedSystemMessage(bytes);

    ServerEventManagerSystemMessages.onPresavedSystemMessage.Invoke();
  }
}
