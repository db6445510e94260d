/*
 * Fills a raid victory panel with the gold and experience of the first person in the
 * `BattleResult` and one spawned award item per raid award in a grid. It also sets a title
 * formatted with the raid number, which is kept so a language change can reformat it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RaidBattleAwardsBlockUI : MonoBehaviour
{
    #region FIELDS

    tk2dTextMesh tm_prizes_title;
    tk2dTextMesh tm_no_prize;

    tk2dTextMesh tm_exp_value;
    tk2dTextMesh tm_money_value;

    GridLayout gl_award;

    int raid_num = 0;

    #endregion

    #region SYSTEM_METHODS

    void Awake()
    {
        // Relies on the child paths below existing in the prefab; a missing one makes `Find`
        // return null.
        tm_prizes_title = transform.Find("ContentPrize/TextTitlePrize").GetComponent<tk2dTextMesh>();
        tm_no_prize = transform.Find("ContentPrize/TextPrizeAdvices").GetComponent<tk2dTextMesh>();

        tm_exp_value = transform.Find("ContentExp/TextValue").GetComponent<tk2dTextMesh>();
        tm_money_value = transform.Find("ContentMoney/TextValue").GetComponent<tk2dTextMesh>();

        gl_award = transform.Find("ContentPrize/AwardsContaiener").GetComponent<GridLayout>();

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;

        onChangeLanguage();
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    #endregion

    #region BATTLE_RESULT

    public void setBattleResult(int raid_num, BattleResult b_result, IEnumerable<TaskAwardBase> raid_awards)
    {
        showGoldExp(b_result.persons[0]);

        showPrizes(raid_awards);

        setRaidNum(raid_num);
    }

    #endregion

    #region DELEGATES

    void onChangeLanguage()
    {
        tm_prizes_title.text = DialogsS.DLG_VICTORY_AWARDS;

        tm_no_prize.text = DialogsS.DLG_VICTORY_AWARDS_NONE;

        // `setRaidNum` writes the same title mesh, so after a language change the title holds the
        // raid-number text.
        setRaidNum(raid_num);
    }

    void setRaidNum(int raid_num)
    {
        this.raid_num = raid_num;

        tm_prizes_title.text = String.Format(DialogsS.DLG_VICTORY_RAID_NUM, raid_num);
    }

    #endregion

    #region RESULT_TO_UI

    void showGoldExp(PersonResult person_result)
    {
        tm_money_value.text = person_result.received_gold.ToString();
        tm_exp_value.text = person_result.received_exp.ToString();
    }

    void showPrizes(IEnumerable<TaskAwardBase> battle_awards)
    {
        foreach (var award in battle_awards)
        {
            // Each award becomes a pooled item parented to the grid, on the title's sorting layer.
            var award_go = this.mySpawnItem(ItemsUIIds.AWARD_BASE_ITEM, gl_award.transform, tm_prizes_title.SortingLayer);

            AwardBaseUI award_ui = award_go.GetComponent<AwardBaseUI>();

            award_ui.initAward(award, 0f);
        }

        // The grid rescans its children before laying them out, so `childCount` counts every
        // spawned item, including any left from an earlier call without `despawnItems`.
        gl_award.findChild();
        gl_award.updatePos(gl_award.childCount, true);

        bool have_awards = gl_award.childCount > 0;

        tm_no_prize.gameObject.SetActive(!have_awards);
    }

    #endregion

    #region PUBLIC_METHODS

    public void despawnItems()
    {
        this.myDespawnItems(gl_award);
    }

    #endregion
}
