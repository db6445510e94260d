/*
 * Shows the player's trophies in a four-tab dialog: runes, rune pieces, souls and potions.
 * forceRefreshChest rebuilds the view for the stored tab. The rune and rune-piece tabs share one
 * scroll area and item list, souls use a second, and potions only hides the empty-state panel.
 * Item UIs are spawned from a shared pool once, then reused or deactivated on later refreshes. A
 * chest-refresh event also rebuilds the current tab, and OK closes the dialog and opens the
 * missions map.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgTrophies : DlgBase {
    /// <summary>
    /// Values are cast to and from tb_group.SelectedIndex, so their order must match the toggle
    /// buttons and the tab titles in onChangeLanguage (TT_RUNES = 0 to TT_POTIONS = 3).
    /// </summary>
    public enum TrophiesTab {
        TT_RUNES,
        TT_RUNE_PIECES,
        TT_SOULS,
        TT_POTIONS,
    }

    TrophiesTab selected_tab_id;

    tk2dUIToggleButtonGroup tb_group;
    SubTitle sub_title;

    tk2dUIScrollableArea scroll_rune;
    tk2dUIScrollableArea scroll_soul;

    GridLayout gl_rune;
    GridLayout gl_soul;

    GameObject go_no_rune;

    /// <summary>
    /// Entries are only appended; unused ones are deactivated, not removed.
    /// </summary>
    List<RunesChestItemUI> rune_items = new List<RunesChestItemUI>();
    List<ChestSoulItemUI> soul_items = new List<ChestSoulItemUI>();

    protected override void Awake() {
        tb_group = GetComponentInChildren<tk2dUIToggleButtonGroup>();

        sub_title = GetComponentInChildren<SubTitle>();
        sub_title.sendMessageTarget = gameObject;

        scroll_rune = transform.Find("ContentDlg/ScrollRectRunes").GetComponentInChildren<tk2dUIScrollableArea>();
        scroll_soul = transform.Find("ContentDlg/ScrollRectSouls").GetComponentInChildren<tk2dUIScrollableArea>();

        gl_rune = scroll_rune.contentContainer.GetComponent<GridLayout>();
        gl_soul = scroll_soul.contentContainer.GetComponent<GridLayout>();

        go_no_rune = transform.Find("ContentDlg/ContentNoRunes").gameObject;

        btn_ok.action_click += onClickGoToMission;
        SkyViewEventManager.onRefreshChestRune += forceRefreshChest;

        base.Awake();
    }

    public override void closeDlg() {
        // After 0.06 seconds both scroll areas are deactivated and the toggle group is set to the
        // potions tab.
        StartCoroutine(TweenUI.waitAndDo(0.06f, () => hideScrollRects()));
        base.closeDlg();
    }

    void hideScrollRects() {
        scroll_rune.gameObject.SetActive(false);
        scroll_soul.gameObject.SetActive(false);

        tb_group.SelectedIndex = (int)TrophiesTab.TT_POTIONS;
    }

    public void setTabTo(TrophiesTab selected_id){
        tb_group.SelectedIndex = (int)selected_id;
    }

    /// <summary>
    /// Index 2 becomes TT_SOULS, so the refresh builds the soul grid.
    /// </summary>
    protected void onChange(int selected_id) {
        selected_tab_id = (TrophiesTab)selected_id;
        forceRefreshChest();
    }

    void forceRefreshChest() {
        switch (selected_tab_id) {
        case TrophiesTab.TT_RUNES:
            showRuneItemUIs(GlobalCache.p_viewer.getOnlyAllRunesCnt());
            break;
        case TrophiesTab.TT_RUNE_PIECES:
            showRuneItemUIs(GlobalCache.p_viewer.getOnlyAllPartOfRunesCnt());
            break;
        case TrophiesTab.TT_SOULS:
            showSouls();
            break;
        case TrophiesTab.TT_POTIONS:
            showPotions();
            break;
        // Reached only for an index outside the four tabs; it selects the runes tab instead.
        default:
            setTabTo(TrophiesTab.TT_RUNES);
            break;
        }
    }

    /// <summary>
    /// Reuses pooled items by position and spawns only past the end. With 5 pooled and 3 runes,
    /// items 0 to 2 are re-initialised and 3 to 4 hidden. With 2 pooled and 4 runes, 2 new ones are
    /// spawned.
    /// </summary>
    void showRuneItemUIs(List<UserRune> runes) {
        int runes_len = runes.Count;
        for (int i = 0; i < runes_len; i++) {
            UserRune ur = runes[i];
            if(rune_items.Count > i){
                initRuneItem(rune_items[i], ur);
            } else {
                addRuneChestItem(ur);
            }
        }

        for (int i = runes_len; i < rune_items.Count; i++) {
            rune_items[i].gameObject.SetActive(false);
        }

        gl_rune.updatePos();
        gl_rune.setContentLength(scroll_rune, runes_len);

        // An empty list shows the no-rune panel, with the runes message on TT_RUNES and the
        // rune-piece message otherwise.
        if (runes_len <= 0) {
            go_no_rune.SetActive(true);
            setSubtitle((int)selected_tab_id == (int)TrophiesTab.TT_RUNES ?
                DialogsS.DLG_RUNES_CHEST_NO_RUNE : DialogsS.DLG_RUNES_CHEST_NO_PIECE_RUNE);
        } else {
            go_no_rune.SetActive(false);
        }
    }

    void addRuneChestItem(UserRune user_rune) {
        GameObject go = spawn(ItemsUIIds.CHEST_RUNE_ITEM, scroll_rune.contentContainer.transform);

        RunesChestItemUI rci_ui = go.GetComponent<RunesChestItemUI>();

        rune_items.Add(rci_ui);
        initRuneItem(rci_ui, user_rune);
    }

    void initRuneItem(RunesChestItemUI rci_ui, UserRune user_rune) {
        rci_ui.init(user_rune.rune_item_id, user_rune.cnt);
        rci_ui.gameObject.SetActive(true);
    }

    void showPotions() {
        go_no_rune.SetActive(false);
    }

    /// <summary>
    /// With no soul entries, the empty panel and soul subtitle are shown and the existing items are
    /// left untouched.
    /// </summary>
    void showSouls() {
        if (GlobalCache.p_viewer.souls.counts.Count <= 0) {
            go_no_rune.SetActive(true);
            setSubtitle(DialogsS.DLG_RUNES_CHEST_NO_SOULS);
            return;
        }

        go_no_rune.SetActive(false);

        soul_items.ForEach(x => x.gameObject.SetActive(false));

        int soul_items_cnt = 0;
        foreach (var soul_pair in GlobalCache.p_viewer.souls.counts) {
            // Hero souls and zero counts are skipped, so soul_items_cnt counts only displayed
            // entries and fills the pool without gaps.
            if (soul_pair.Key == BarrackItemId.HERO)
                continue;

            if (soul_pair.Value == 0)
                continue;

            if (soul_items_cnt < soul_items.Count) {
                soul_items[soul_items_cnt].gameObject.SetActive(true);
                soul_items[soul_items_cnt].init(soul_pair.Key, soul_pair.Value);

            } else {
                GameObject go = spawn(ItemsUIIds.CHEST_SOUL_ITEM, scroll_soul.contentContainer.transform);

                ChestSoulItemUI sci_ui = go.GetComponent<ChestSoulItemUI>();
                soul_items.Add(sci_ui);

                sci_ui.init(soul_pair.Key, soul_pair.Value);
            }

            soul_items_cnt++;
        }

        gl_soul.updatePos();
        gl_soul.setContentLength(scroll_soul, GlobalCache.p_viewer.souls.counts.Count);
    }

    /// <summary>
    /// Takes an item from the shared pool, parents it under the given content and puts it on this
    /// dialog's sorting layer.
    /// </summary>
    GameObject spawn(ItemsUIIds items_ui_ids, Transform content) {
        GameObject go_item = PoolManager.itemsPool.Spawn(items_ui_ids, Vector3.zero, Quaternion.identity, content);
        LayersManager.changeSortingLayer(go_item, sorting_layer_name);
        return go_item as GameObject;
    }

    void onClickGoToMission() {
        closeDlg();
        // Switches to the missions location with the main menu as the second location, then opens
        // the last map.
        Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMENU);
        Managers.missionRootUI().setLastMap();
    }

    protected override void onChangeLanguage() {
        setTitle(BaseS.CHEST_RUNES);
        btn_ok.setName(BaseS.GO_TO_MISSION);

        List<string> tab_titles = new List<string>();
        tab_titles.Add(DialogsS.DLG_RUNES_CHEST_TAB_0);
        tab_titles.Add(DialogsS.DLG_RUNES_CHEST_TAB_1);
        tab_titles.Add(DialogsS.DLG_RUNES_CHEST_TAB_2);
        tab_titles.Add(DialogsS.DLG_RUNES_CHEST_TAB_3);
        sub_title.renameTabs(tab_titles);
    }
}
