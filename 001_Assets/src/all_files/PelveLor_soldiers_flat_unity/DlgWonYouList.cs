/*
 * A dialog listing the WonYouList entries under a duel-defeats title. init spawns one item per
 * entry into a grid and then lays out the scroll content. Closing happens only when
 * ArenaModel.clearWonYouList succeeds, and the spawned items are despawned first.
 */
using UnityEngine;

public class DlgWonYouList : DlgBase
{
    tk2dUIScrollableArea scroll;
    GridLayout gl_award;

    protected override void Awake()
    {
        scroll = transform.Find("ContentDlg/WonYouListScrollContent").GetComponent<tk2dUIScrollableArea>();
        gl_award = scroll.contentContainer.GetComponent<GridLayout>();

        base.Awake();
    }

    public void init(WonYouList won_you_list)
    {
        // Only the first wyo_cnt elements of wyo are read; any further slots are ignored.
        for (int i = 0; i < won_you_list.wyo_cnt; i++)
        {
            WonYouOne won_you_one = won_you_list.wyo[i];

            GameObject go = spawnItem(ItemsUIIds.WON_YOU_ONE_SHOW, gl_award.transform);
            WonYouOneUI won_you_one_ui = go.GetComponent<WonYouOneUI>();

            won_you_one_ui.init(won_you_one);
        }

        // The layout runs after all items are spawned, so the scroll length covers every row.
        gl_award.updatePosAndContentLength(scroll, is_vertical: true);
    }

    public override void closeDlg()
    {
        // If clearing fails, the dialog stays open and its items remain spawned.
        if (ArenaModel.clearWonYouList())
        {
            despawnItems(gl_award);
            base.closeDlg();
        }
    }
    
    protected override void onChangeLanguage()
    {
        btn_close.setName(BaseS.CLOSE);
        setTitle(DialogsS.DLG_WON_YOU_LIST_DEFEATS_IN_DUEL);
    }
}
