/*
 * Fills the two-sided versus panel of an arena result. The left side shows the viewer's name and
 * level, and the right side shows the opponent read from the current battle. Dialogs call
 * initHumans once the battle result is known. Clicking either side requests that person's info by
 * uid. Child components are found by path on first use and then cached in the fields.
 */
using UnityEngine;

public class ArenaContentVS : MonoBehaviour {

    /// <summary>
    /// Filled by initHumans from the current battle. The right side's click requests enemy_uid, so
    /// before initHumans it still holds its default.
    /// </summary>
    private string enemy_name = string.Empty;
    private BigUid enemy_uid;
    private short enemy_level;

    private tk2dTextMesh tm_nick_0;
    private tk2dTextMesh tm_nick_1;

    private LevelInfoUI li_human_0;
    private LevelInfoUI li_human_1;

    private void Awake()
    {
        // Clicks are wired once here and read enemy_uid at click time, so they always follow the
        // latest initHumans call.
        transform.Find("Human0").GetComponent<tk2dUIItem>().OnClick += viewPerson0Info;
        transform.Find("Human1").GetComponent<tk2dUIItem>().OnClick += viewPerson1Info;
    }

    public void initHumans()
    {
        if (CurState.cur_battle_base == null)
        {
            return;
        }

        switch (CurState.cur_battle_base.battle_type)
        {
            // Offline arena battles carry the opponent's name, uid and level on the battle object
            // itself.
            case BattleType.ARENA_OFFLINE_BATTLE:
                BattleArenaOffline bat = CurState.cur_battle_base as BattleArenaOffline;
                this.enemy_name = bat.enemy_name;
                this.enemy_uid = bat.enemy_uid;
                this.enemy_level  = bat.enemy_level;
                break;
            // Both realtime kinds instead look up the person at the enemy team index.
            case BattleType.ARENA_REALTIME_BATTLE_1x1:
            case BattleType.ARENA_REALTIME_REQUEST_BATTLE:
                PersonBase pb = CurState.cur_battle_base.getBUserPersonBase(CurState.cur_battle_base.enemyTeamIdx);
                this.enemy_name = pb.personName();
                this.enemy_uid = pb.uid;
                this.enemy_level = pb.getLevel;
                break;
            // Any other battle type returns before the labels are touched, so they keep whatever
            // they showed before.
            default: return;
        }

        tmNick0.text = MainModel.getPersonName(GlobalCache.p_viewer);
        tmNick1.text = this.enemy_name;

        liHuman0.setLevel(GlobalCache.p_viewer.getLevel);
        liHuman1.setLevel(this.enemy_level);
    }

    private void viewPerson0Info()
    {
        viewPersonInfo(GlobalCache.viewer_id);
    }

    private void viewPerson1Info()
    {
        viewPersonInfo(this.enemy_uid);
    }

    private void viewPersonInfo(BigUid big_uid)
    {
        // A null uid sends no request.
        if (big_uid == null)
        {
            return;
        }

        MainModel.getAnotherPersonInfo(big_uid);
    }

    private tk2dTextMesh tmNick0
    {
        get
        {
            // Looked up on first access and cached; the other three properties below use the same
            // pattern.
            if (tm_nick_0 == null)
            {
                tm_nick_0 = transform.Find("Human0/TextTitle").GetComponent<tk2dTextMesh>();
            }
            return tm_nick_0;
        }
    }

    private tk2dTextMesh tmNick1
    {
        get
        {
            if (tm_nick_1 == null)
            {
                tm_nick_1 = transform.Find("Human1/TextTitle").GetComponent<tk2dTextMesh>();
            }
            return tm_nick_1;
        }
    }

    private LevelInfoUI liHuman0
    {
        get
        {
            if (li_human_0 == null)
            {
                li_human_0 = transform.Find("Human0/HumanLevelLit").GetComponent<LevelInfoUI>();
            }
            return li_human_0;
        }
    }

    private LevelInfoUI liHuman1
    {
        get
        {
            if (li_human_1 == null)
            {
                li_human_1 = transform.Find("Human1/HumanLevelLit").GetComponent<LevelInfoUI>();
            }
            return li_human_1;
        }
    }
}
