/*
 * Shows the result of an offline arena battle: the shared victory content, the versus panel, and
 * the viewer's best and current place in the top. On a win it shows hero experience and an arrow
 * beside each place that improved. On a loss it shows advice text, plus a flipped red arrow only
 * if the current place got worse. Arrow x positions come from the measured width of the place
 * text. Their y and z come from the best-place arrow's position captured in Awake.
 */
using UnityEngine;

public class DlgVictoryArenaOffline : DlgVictoryBase
{
    private ArenaContentVS arena_content_vs;

    private tk2dTextMesh tm_best_place_descr;
    private tk2dTextMesh tm_best_place_value;
    private GameObject go_best_place_arrow;

    private tk2dTextMesh tm_cur_place_descr;
    private tk2dTextMesh tm_cur_place_value;
    private tk2dSlicedSprite ss_cur_place_arrow;

    /// <summary>
    /// Static, so it is shared by both arrows and by all instances. Awake copies the best-place
    /// arrow's local position into it, and only x is overwritten afterwards.
    /// </summary>
    private static Vector3 pos_arrow = Vector3.zero;

    private static Color win_color = CommonFuncsView.hexToColor("00AF00FF");
    private static Vector3 win_scale = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// A y scale of -1 flips the arrow vertically, so the same sprite points the other way on a
    /// loss.
    /// </summary>
    private static Vector3 lose_scale = new Vector3(1f, -1f, 1f);

    private const float X_DEFAULT_ARROW_POS = 110f;
    private const float X_BETWEEN_TEXT_AND_ARROW = 20f;

    protected override void Awake()
    {
        arena_content_vs = this.transform.Find("ContentDlg/ContentVS").GetComponent<ArenaContentVS>();
        
        tm_best_place_descr = this.transform.Find("ContentDlg/ContentPrize/BestPlaces/PlaceDescr").GetComponent<tk2dTextMesh>();
        tm_best_place_value = this.transform.Find("ContentDlg/ContentPrize/BestPlaces/PlaceValue").GetComponent<tk2dTextMesh>();
        go_best_place_arrow = this.transform.Find("ContentDlg/ContentPrize/BestPlaces/ArrowSprite").gameObject;

        tm_cur_place_descr = this.transform.Find("ContentDlg/ContentPrize/CurrentPlaces/PlaceDescr").GetComponent<tk2dTextMesh>();
        tm_cur_place_value = this.transform.Find("ContentDlg/ContentPrize/CurrentPlaces/PlaceValue").GetComponent<tk2dTextMesh>();
        ss_cur_place_arrow = this.transform.Find("ContentDlg/ContentPrize/CurrentPlaces/ArrowSprite").GetComponent<tk2dSlicedSprite>();

        pos_arrow = go_best_place_arrow.transform.localPosition;

        base.Awake();
    }

    public void setBattleResult(BattleResult b_result)
    {
        // The first person entry is taken as the viewer's result.
        base.setBattleResult(b_result, b_result.persons[0]);

        arena_content_vs.initHumans();

        // Both places are turned into strings once and reused for the labels and for measuring
        // where the arrows go.
        string s_best_place_value = GlobalCache.p_viewer.arena_offline_info.bestPlaceInTop().ToString();
        string s_cur_place_value = GlobalCache.p_viewer.arena_offline_info.placeInTop().ToString();

        tm_best_place_value.text = s_best_place_value;
        tm_cur_place_value.text = s_cur_place_value;

        if (BattleModel.isInViewerTeam(b_result.team_won))
        {
            showWinningContent(s_best_place_value, s_cur_place_value);
            showUnitsExp(b_result.units);
        }
        else
        {
            showLosingContent(s_cur_place_value);
        }
    }

    private void showLosingContent(string s_cur_place_value)
    {
        // After a loss the result text is shown again with the advice, undoing the hidden state
        // set by the base setBattleResult.
        tm_result.gameObject.SetActive(true);
        tm_result.text = DialogsS.ADVICE_DEFEAT_MAKE_HEROES_STRONG;

        if (GlobalCache.p_viewer.arena_offline_info.place_in_top.isCurPlaceWorseThanPrev())
        {
            resetCurPlaceArrow(Color.red, lose_scale, s_cur_place_value);
        }
        else
        {
            ss_cur_place_arrow.gameObject.SetActive(false);
        }

        // The best-place arrow is always hidden after a loss.
        go_best_place_arrow.SetActive(false);
    }

    private void showWinningContent(string s_best_place_value, string s_cur_place_value)
    {
        tm_result.gameObject.SetActive(false);

        PlaceInTop place = GlobalCache.p_viewer.arena_offline_info.place_in_top;

        if (place.isCurPlaceBetterThanPrev())
        {
            resetCurPlaceArrow(win_color, win_scale, s_cur_place_value);
        }
        else
        {
            ss_cur_place_arrow.gameObject.SetActive(false);
        }

        if (place.isBestPlaceBetterThanPrev())
        {
            go_best_place_arrow.SetActive(true);
            Bounds estimate_bounds = tm_best_place_value.GetEstimatedMeshBoundsForString(s_best_place_value);
            // The arrow sits to the right of the text; for example, a text width of 30 gives x =
            // 110 + 30 + 20 = 160.
            pos_arrow.x = X_DEFAULT_ARROW_POS + estimate_bounds.size.x + X_BETWEEN_TEXT_AND_ARROW;
            go_best_place_arrow.transform.localPosition = pos_arrow;
        }
        else
        {
            go_best_place_arrow.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the current-place arrow with the given color and flip, placed after the measured width
    /// of the current place text, using the same x formula as the best-place arrow.
    /// </summary>
    private void resetCurPlaceArrow(Color cur_color, Vector3 cur_scale, string s_cur_place_value)
    {
        ss_cur_place_arrow.gameObject.SetActive(true);
        ss_cur_place_arrow.color = cur_color;
        ss_cur_place_arrow.scale = cur_scale;
        Bounds estimate_bounds = tm_cur_place_value.GetEstimatedMeshBoundsForString(s_cur_place_value);
        pos_arrow.x = X_DEFAULT_ARROW_POS + estimate_bounds.size.x + X_BETWEEN_TEXT_AND_ARROW;
        ss_cur_place_arrow.transform.localPosition = pos_arrow;
    }

    protected override void onChangeLanguage()
    {
        tm_best_place_descr.text = DialogsS.DLG_VICTORY_CUR_BEST_PLACE;
        tm_cur_place_descr.text = DialogsS.DLG_VICTORY_CURRENT_PLACE;
        // This dialog's own labels are set before the base class sets the common ones.
        base.onChangeLanguage();
    }
}
