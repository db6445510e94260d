/// <summary>
/// Reads stats replies through ParseStats and raises the matching ServerEventManagerStats event
/// with the returned unit number or user item id.
/// </summary>
public class StatsHandlers
{
  public static void onUnitStats(MyBinaryReader bytes)
  {
    int	unit_num = ParseStats.parseUnitStats(bytes);
    ServerEventManagerStats.onUnitStats.Invoke(unit_num);
  }

  public static void onUserItemStats(MyBinaryReader bytes)
  {
    int			user_item_id = ParseStats.parseUserItemStats(bytes);
    ServerEventManagerStats.onUserItemStats.Invoke(user_item_id);
  }
}
