/// <summary>
/// Handles workshop replies: most methods read a work id through ParseWorks and raise the matching
/// ServerEventManagerWorks event with it. onNewWork only parses the work into the viewer and raises
/// nothing. onWorkshopSlotOpened reads nothing from the packet before raising its event.
/// </summary>
public class WorkHandlers
{
  public static void onNewWork(MyBinaryReader bytes)
  {
    ParseWorks.parseNewWork(bytes, GlobalCache.p_viewer);
  }

  public static void onWorkAdded(MyBinaryReader bytes)
  {
    int		work_id = ParseWorks.parseWorkAdded(bytes);
    ServerEventManagerWorks.onWorkAdded.Invoke(work_id);
    Dbg.logFormat("WorkHandlers.onWorkAdded()  work_id {0}", work_id);
  }

  public static void onWorkSpeedUp(MyBinaryReader bytes)
  {
    int	work_id = ParseWorks.parseWorkSpeedUp(bytes);
    ServerEventManagerWorks.onWorkSpeedUp.Invoke(work_id);
  }

  public static void onWorkResultGot(MyBinaryReader bytes)
  {
    int		work_id = ParseWorks.parseWorkResultGot(bytes);
    ServerEventManagerWorks.onWorkResultGot.Invoke(work_id);
  }

  public static void onWorkshopSlotOpened(MyBinaryReader bytes)
  {
    ServerEventManagerWorks.onWorkshopSlotOpened.Invoke();
  }
}
