// Times (seconds) and angles of the animations of the hero screen (char edit), in one place.
public class CharEditAnimateConst
{
    public static readonly CharEditAnimateConst instance = new CharEditAnimateConst();

    public float animate_time_move_item_to_inventory_chest = 0.5f;
    public float animate_time_buy_item = 0.5f;
    public float animate_time_change_stats = 0.3f;
    public float animate_time_stats_up_by_soul = 0.6f;
    public float animate_time_energy_exp_at_change_hero = 0.5f;
    public float animate_time_rotation_hero_at_change_hero = 0.3f;
    public float delta_Y_rotation_hero_at_change_hero = 90f;
    public float animate_time_skill_up = 0.5f;
    public float animate_time_active_skills_up = 0.3f;
    public float animate_time_slide_shop_tab = 0.3f;

    // Showing or hiding the shop: the whole animation, and the move of the inventory that starts it.
    public float full_animate_time_active_deactive_shop = 0.7f;
    public float move_animate_time_active_deactive_shop = 0.3f;

    // Between the objects of a tab that appear one after another.
    public float interval_appearance_of_objects_at_change_tabs = 0.05f;
}
