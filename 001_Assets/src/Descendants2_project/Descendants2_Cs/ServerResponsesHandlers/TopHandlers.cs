/// <summary>
/// Reads top info through ParseTop, then raises a parameterless event.
/// </summary>
public class TopHandlers
{
  public static void onTopInfo(MyBinaryReader bytes)
  {
    ParseTop.parseTop(bytes);
    ServerEventManagerTop.onTopInfo.Invoke();
  }
}
