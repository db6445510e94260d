/*
 * Shows three leaderboards, one per TopModel.TopType, each in its own scrollable tab backed by a
 * fixed pool of MAX_PLAYER_IN_BOARD rows spawned in Awake. Enabling the dialog requests fresh
 * data, and the onTopInfo event redraws every tab through updateRatingItem. A change of player
 * name requests the data again. onChange takes a selected tab id and reveals that tab's rows one
 * at a time. The viewer's own entry is drawn in my_rating_item and is marked in the list by moving
 * a backing object under the viewer's row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DlgHallOfGlory : DlgBase
{
    tk2dUIToggleButtonGroup tb_group;
    SubTitle sub_title;
    RatingItemUIV2 my_rating_item;

    tk2dUIScrollableArea scroll_0;
    tk2dUIScrollableArea scroll_1;
    tk2dUIScrollableArea scroll_2;

    GridLayout gl_content_0;
    GridLayout gl_content_1;
    GridLayout gl_content_2;

    GameObject my_rate_in_list_fon_0;
    GameObject my_rate_in_list_fon_1;
    GameObject my_rate_in_list_fon_2;

    /// <summary>
    /// Delay in seconds between revealing consecutive rows in onChange.
    /// </summary>
    const float ENABLE_INTERVAL = 0.04f;

    /// <summary>
    /// Rows spawned per tab; leaderboard entries beyond this count are not shown.
    /// </summary>
    const int MAX_PLAYER_IN_BOARD = 50;

    List<RatingItemUIV2> rating_0_items= new List<RatingItemUIV2>();
    List<RatingItemUIV2> rating_1_items= new List<RatingItemUIV2>();
    List<RatingItemUIV2> rating_2_items= new List<RatingItemUIV2>();

    protected override void Awake()
    {
        tb_group    = GetComponentInChildren<tk2dUIToggleButtonGroup>();
        sub_title   = GetComponentInChildren<SubTitle>(true);
        sub_title.sendMessageTarget = gameObject;
        my_rating_item = transform.Find("ContentDlg/RatingItemMy").GetComponentInChildren<RatingItemUIV2>();

        scroll_0    = transform.Find("ContentDlg/Content/Content0").GetComponentInChildren<tk2dUIScrollableArea>();
        scroll_1    = transform.Find("ContentDlg/Content/Content1").GetComponentInChildren<tk2dUIScrollableArea>();
        scroll_2    = transform.Find("ContentDlg/Content/Content2").GetComponentInChildren<tk2dUIScrollableArea>();

        gl_content_0    = scroll_0.contentContainer.GetComponent<GridLayout>();
        gl_content_1    = scroll_1.contentContainer.GetComponent<GridLayout>();
        gl_content_2    = scroll_2.contentContainer.GetComponent<GridLayout>();

        my_rate_in_list_fon_0   = scroll_0.transform.Find("Content/MyRateInListFon").gameObject;
        my_rate_in_list_fon_1   = scroll_1.transform.Find("Content/MyRateInListFon").gameObject;
        my_rate_in_list_fon_2   = scroll_2.transform.Find("Content/MyRateInListFon").gameObject;
        // Each backing object sits inside its grid but is registered through addChildToIgnore, and
        // updateRatingItem positions it by hand.
        gl_content_0.addChildToIgnore(my_rate_in_list_fon_0.transform);
        gl_content_1.addChildToIgnore(my_rate_in_list_fon_1.transform);
        gl_content_2.addChildToIgnore(my_rate_in_list_fon_2.transform);

        fillRatingItem(gl_content_0);
        fillRatingItem(gl_content_1);
        fillRatingItem(gl_content_2);

        // Rows are collected with inactive ones included, because rows are switched on and off.
        // List order is the rank order that updateRatingItem fills.
        gl_content_0.GetComponentsInChildren<RatingItemUIV2>(true, rating_0_items);
        gl_content_1.GetComponentsInChildren<RatingItemUIV2>(true, rating_1_items);
        gl_content_2.GetComponentsInChildren<RatingItemUIV2>(true, rating_2_items);

        ClientEventManagerTop.onTopInfo   += onTopInfo;

        btn_ok.action_click += onBtnClick;

        base.Awake();
    }

    void OnEnable()
    {
        // Stops leftover reveal coroutines and the delayed hide from closeDlg, then reactivates
        // the tabs before requesting data.
        StopAllCoroutines();
        setActiveTabsContent(true);
        TopModel.requestTopInfo();
        // Subscribed only while the dialog is visible; OnDisable removes the handler.
        ClientEventManagerMain.onPlayerName += onPlayerNameChanged;
    }

    void OnDisable()
    {
        ClientEventManagerMain.onPlayerName -= onPlayerNameChanged;
    }

    void fillRatingItem(GridLayout gl_content)
    {
        for (int i = 0; i < MAX_PLAYER_IN_BOARD; i++)
            spawn(gl_content.transform);
        gl_content.updatePos();
    }

    void onTopInfo()
    {
        updateAllTabs();
    }

    void onPlayerNameChanged(string player_name, ushort name_change_count)
    {
        TopModel.requestTopInfo();
    }

    void resetTabsScroll()
    {
        scroll_0.Value = 0;
        scroll_1.Value = 0;
        scroll_2.Value = 0;
    }


    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_HALL_OF_GLORY_TITLE);
        setSubtitle(DialogsS.DLG_HALL_OF_GLORY_TITLE_NAME);
        btn_ok.setName(BaseS.BONUS);

        List<string> titles = new List<string>();
        titles.Add(DialogsS.DLG_HALL_OF_GLORY_TAB_0);
        titles.Add(DialogsS.DLG_HALL_OF_GLORY_TAB_1);
        titles.Add(DialogsS.DLG_HALL_OF_GLORY_TAB_2);

        sub_title.renameTabs(titles);
    }


    void onChange(int select_id)
    {
        Dbg.logFormat("DlgHallOfGlory.onChange( select_id {0} )", select_id);
        StopAllCoroutines();
        resetTabsScroll();

        List<RatingItemUIV2> rating_items = new List<RatingItemUIV2>();

        // select_id is cast through byte to TopType, so tab indexes must equal the enum values. An
        // id matching no case leaves an empty list, so nothing is revealed.
        List<TopPerson> rate_list = TopModel.getTop((TopModel.TopType)(byte)select_id);
        switch ((TopModel.TopType)(byte)select_id)
        {
            case TopModel.TopType.TOP_OFFLINE_ARENA:
                rating_items = rating_0_items;
                break;
            case TopModel.TopType.TOP_RATE:
                rating_items = rating_1_items;
                break;
            case TopModel.TopType.TOP_LEVEL:
                rating_items = rating_2_items;
                break;

        }

        int cnt = rate_list.Count;
        // For example, 80 entries with a pool of 50 reveal 50 rows.
        cnt = Mathf.Clamp(cnt, 0, rating_items.Count);
        setActiveRatingItems(rating_items, false);
        for (int i = 0; i < cnt; i++)
        {
            RatingItemUIV2 rating_item = rating_items[i];
            // Row i appears after 0.04 × (i + 1) seconds, so the third row appears at 0.12 s.
            // rating_item is a fresh local on each pass, so each delayed action activates its own
            // row.
            StartCoroutine(TweenUI.waitAndDo(ENABLE_INTERVAL * (i + 1), () => rating_item.gameObject.SetActive(true)));
        }
        my_rating_item.drawViewer((TopModel.TopType)(byte)tb_group.SelectedIndex);
    }

    //  закрывает предыдущую вкладку и открывает новую
    public void changeTabs(int select_tab)
    {
        tb_group.SelectedIndex = select_tab;
    }

    void updateRatingItem(TopModel.TopType top_type)
    {
        List<RatingItemUIV2> rating_items = null;
        List<TopPerson> rate_list = TopModel.getTop(top_type);
        GameObject my_rating_fon = null;
        switch (top_type)
        {
            case TopModel.TopType.TOP_OFFLINE_ARENA:
                rating_items = rating_0_items;
                my_rating_fon = my_rate_in_list_fon_0;
                break;
            case TopModel.TopType.TOP_RATE:
                rating_items = rating_1_items;
                my_rating_fon = my_rate_in_list_fon_1;
                break;
            case TopModel.TopType.TOP_LEVEL:
                rating_items = rating_2_items;
                my_rating_fon = my_rate_in_list_fon_2;
                break;

        }

        int cnt = rate_list.Count;
        Dbg.logFormat("DlgHallOfGlory.updateRatingItem()   cnt {0}   rating_items.Count {1}", cnt, rating_items.Count);
        // For example, 80 entries fill 50 rows, and 12 entries fill 12 rows and hide the other 38.
        cnt = Mathf.Clamp(cnt, 0, rating_items.Count);

        // The scroll length follows the filled rows, so scrolling stops at the last shown entry.
        updateScroll(top_type, cnt);

        my_rating_fon.SetActive(false);
        for (int i = 0; i < cnt; i++)
        {
            RatingItemUIV2 rating_item = rating_items[i];
            rating_items[i].gameObject.SetActive(true);
            rating_item.drawTopPerson(rate_list[i], i + 1);

            // The backing is hidden first and moved under whichever row draws the viewer.
            if (rating_item.isViewer())
            {
                my_rating_fon.transform.localPosition = rating_item.transform.localPosition;
                my_rating_fon.SetActive(true);
            }

        }

        for (int i = cnt; i < rating_items.Count; i++)
        {
                rating_items[i].gameObject.SetActive(false);
        }
    }

    void setActiveRatingItems(List<RatingItemUIV2> rating_items, bool is_active)
    {
        foreach (RatingItemUIV2 rating_item in rating_items)
        {
            rating_item.gameObject.SetActive(is_active);
        }
    }

    //  Ограничение области бесконечного скрола
    void updateScroll(TopModel.TopType top_type, int active_count)
    {
        switch (top_type)
        {
            case TopModel.TopType.TOP_OFFLINE_ARENA:
                gl_content_0.setContentLength(scroll_0, active_count);
                break;
            case TopModel.TopType.TOP_RATE:
                gl_content_1.setContentLength(scroll_1, active_count);
                break;
            case TopModel.TopType.TOP_LEVEL:
                gl_content_2.setContentLength(scroll_2, active_count);
                break;

        }

    }

    void updateAllTabs()
    {
        updateRatingItem(TopModel.TopType.TOP_OFFLINE_ARENA);
        updateRatingItem(TopModel.TopType.TOP_RATE);
        updateRatingItem(TopModel.TopType.TOP_LEVEL);
        // Here the selected index is cast straight to TopType, while onChange casts it through
        // byte.
        my_rating_item.drawViewer((TopModel.TopType)tb_group.SelectedIndex);
    }

    void setActiveTabsContent(bool is_active)
    {
        scroll_0.gameObject.SetActive(is_active);
        scroll_1.gameObject.SetActive(is_active);
        scroll_2.gameObject.SetActive(is_active);
    }


    public override void closeDlg()
    {
        // The tab content is deactivated after 0.06 s while the base close runs at once; OnEnable
        // activates it again.
        StartCoroutine(TweenUI.waitAndDo(0.06f, () => { setActiveTabsContent(false); }));

        base.closeDlg();
    }

    private void spawn(Transform content)
    {
        // Rows come from the shared item pool and are moved to the dialog's sorting layer.
        GameObject picon = PoolManager.itemsPool.Spawn(ItemsUIIds.RATING_ITEM_UI, Vector3.zero, Quaternion.identity, content);

        LayersManager.changeSortingLayer(picon, sorting_layer_name);
    }

    void onBtnClick()
    {
        // The OK button, labelled with BaseS.BONUS, opens help item 1 of the LOCATION chapter.
        Managers.dlgManager().addDlgHelpItems(HelpChapterId.LOCATION, HelpItemId.HELP_ITEM_1, false);
    }


}
