/*
 * Shows a chapter's help items as name buttons beside one scrollable column of descriptions,
 * reusing child widgets found once in Awake. init fills as many pairs as the chapter has, hides
 * the rest, records each description's offset in positions_y and scrolls to the requested item.
 * Pressing a name scrolls to its description. Scrolling selects a name from the scroll offset, so
 * the list and the column stay in step.
 */
using UnityEngine;
using System.Collections.Generic;


public class DlgHelpItems : DlgBase
{
    /// <summary>
    /// Buttons and descriptions are paired by index: entry i of each array shows the same help
    /// item.
    /// </summary>
    BtnHelpItemNameUI[] 				bhi_names;
    HelpItemDescriptionUI[] 			hid_desrcs;

    tk2dUIScrollableArea 				scroll;

    /// <summary>
    /// Top offset of each description, stored as zero or negative values, for example 0, -100,
    /// -180. Filled by initHelpItems.
    /// </summary>
    float[]								positions_y;

    protected override void Awake()
    {
        bhi_names  = 	GetComponentsInChildren<BtnHelpItemNameUI>();
        hid_desrcs = 	GetComponentsInChildren<HelpItemDescriptionUI>();
        scroll     = 	GetComponentInChildren<tk2dUIScrollableArea>();

        scroll.OnScroll      += onScroll;

        // Ids follow child order, so a button's id is also its index into bhi_names, hid_desrcs
        // and positions_y.
        byte i = 0;
        foreach (BtnHelpItemNameUI bhi_name in bhi_names)
        {
            bhi_name.setId(i);
            i++;
        }

        // onDown is a static event on the button type, so a press on any name button arrives here
        // with that button's id.
        BtnHelpItemNameUI.onDown += onBhiNameDown;
        btn_cancel.action_click  += closeDlg;

        base.Awake();
    }

    public void init(HelpChapterId chapter_id, HelpItemId help_item_id, bool from_dlg_help_chapers)
    {
        setTitle( string.Format(DialogsS.DLG_HELP_ITEMS_TITLE, HelpStrings.getChapterTitleById(chapter_id)) );

        // Exactly one is visible: cancel when opened from the chapters dialog, close otherwise.
        btn_close.gameObject.SetActive( !from_dlg_help_chapers );
        btn_cancel.gameObject.SetActive( from_dlg_help_chapers );

        scroll.gameObject.SetActive(true);

        // openHelpItem reads positions_y, so the items must be built first.
        initHelpItems(chapter_id);
        openHelpItem(help_item_id);
    }

    void initHelpItems(HelpChapterId chapter_id)
    {
        Dictionary<string, string> all_help_items = HelpStrings.getChapterHelpItemsById(chapter_id);
        byte i = 0;
        float total_y = 0;
        positions_y = new float[all_help_items.Count];

        foreach (KeyValuePair<string, string> pair in all_help_items)
        {
            // Each item starts where the previous heights end. Heights 100 and 80 give offsets 0,
            // -100 and -180 for the first three items.
            positions_y[i] = -total_y;

            bhi_names[i].gameObject.SetActive(true);
            hid_desrcs[i].gameObject.SetActive(true);

            bhi_names[i].init(pair.Key);
            hid_desrcs[i].transform.localPosition = new Vector3(0, positions_y[i], 0);

            bool is_last_item = (i == all_help_items.Count-1);
            // The description lays itself out, with the last item told it is last, and returns the
            // height it takes.
            float local_height = hid_desrcs[i].init(pair.Key, pair.Value, is_last_item);
            total_y += local_height;

            i++;
        }

        // Hides every pair from the chapter's item count to the end of the arrays.
        for (int j = bhi_names.Length-1; j >= i; j--)
        {
            bhi_names [j].gameObject.SetActive(false);
            hid_desrcs[j].gameObject.SetActive(false);
        }

        scroll.ContentLength = total_y;
    }

    void openHelpItem(HelpItemId help_item_id)
    {
        // The item id, cast to byte, is used directly as the index into the chapter's item order.
        setIndex((byte)help_item_id);
        bhi_names[(byte)help_item_id].select();
    }

    void onBhiNameDown(byte index)
    {
        setIndex(index);
    }

    void setIndex(byte index)
    {
        // An index past the filled items leaves the scroll unchanged.
        if (positions_y.Length <= index)
        {
            return;
        }

        scroll.enabled = false;
        // The percent is the offset divided by the scrollable range. Offset -100 with content 500
        // and visible 200 gives 100/300, about 0.33.
        scroll.SetScrollPercentWithoutEvent( Mathf.Abs(positions_y[index] / (scroll.ContentLength - scroll.VisibleAreaLength)) );
        scroll.enabled = true;
    }

    void onScroll(tk2dUIScrollableArea scroll)
    {
        // Converts the 0..1 scroll value into a content offset.
        float value_y = scroll.Value * (scroll.ContentLength - scroll.VisibleAreaLength);
        for (int i = positions_y.Length-1; i >= 0; i--)
        {
            // Near the top of the content, the first name is always selected.
            if (value_y < HelpItemDescriptionUI.descrPosY)
            {
                bhi_names[0].select();
                break;
            }

            // Walking upward from the last item, the first item whose top lies above the line
            // descrPosY below the view offset selects the name after it, capped at the last name.
            // If no item matches, nothing is selected.
            if ( positions_y[i] > -value_y+HelpItemDescriptionUI.descrPosY )
            {
                if (i < positions_y.Length-1)
                {
                    bhi_names[i+1].select();
                }
                else
                {
                    bhi_names[positions_y.Length-1].select();
                }
                break;
            }
        }
    }

    public override void closeDlg()
    {
        // The scroll area is hidden on close and shown again by init.
        scroll.gameObject.SetActive(false);

        base.closeDlg();
    }
}
