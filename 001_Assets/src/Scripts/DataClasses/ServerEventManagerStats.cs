public class ServerEventManagerStats {
    public delegate void OnUnitStats(int unit_user_id);
    public static OnUnitStats onUnitStats = delegate { return; };

    public delegate void OnUserItemStats(int user_item_id);
    public static OnUserItemStats onUserItemStats = delegate { return; };
}
