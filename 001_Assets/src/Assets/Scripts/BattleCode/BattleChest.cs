/*
 * Runs a battle reward chest. When the chest is tapped, or opened automatically after a win, it
 * plays its animator states and spawns pooled reward icons in a ring around the chest's screen
 * position. Each icon grows, follows a bending path to the battle panel's prize position and then
 * shrinks. After delay3 the icons go back to the pool. On a loss the chest is instead slid off
 * screen. is_tap blocks any further opening, and is_opened stops a pending auto-open. OnDisable
 * returns the icons and resets both flags, so the chest can be reused after initAward supplies new
 * awards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleChest : MonoBehaviour
{
    /// <summary>
    /// Found in Awake. Its "start", "tap" and "end" bools drive the chest's visual states.
    /// </summary>
    private Animator animator_chest;
    /// <summary>
    /// Set by tapChest. openOnFinishDelay checks it again after its one-second wait, so a chest
    /// tapped in that second is not opened twice.
    /// </summary>
    bool is_opened = false;
    /// <summary>
    /// While true, OnMouseDown and openOnFinish do nothing. tapChest, dropBattleChest and
    /// initAward(drop_chest: true) set it.
    /// </summary>
    bool is_tap = false;
    /// <summary>
    /// Pooled icons from the current opening. clearRuneItemUis despawns every one of them and
    /// empties the list.
    /// </summary>
    private List<GameObject> awards_list = new List<GameObject>();
    private List<TaskAwardBase> awards_base = new List<TaskAwardBase>();
    /// <summary>
    /// Overwritten for each icon in spawnAward and passed straight to that icon's bending move.
    /// </summary>
    private TweenUI.BendingParams bending_params;

    #region -------------- находим точку ( вокруг которой разлетаются награды ) --------------
    /// <summary>
    /// A full circle in radians, shared evenly between all icons shown.
    /// </summary>
    float angle_prizes = Mathf.PI * 2f;
    float delay0 = 0.3f;
    float tween0 = 0.25f;
    float delay1 = 0.7f;
    float tween1 = 0.5f;
    float delay2 = 0.3f;
    /// <summary>
    /// Only a starting value. tapChest recomputes it from the icon count before
    /// delayBeforeDeleteRune waits on it.
    /// </summary>
    float delay3 = 2.0f;
    float bending = 0.4f;
    float divider = -2.0f;

    #endregion

    /// <summary>
    /// The list is kept by reference, and hideChest clears it, so the caller's list is emptied
    /// after the chest opens. Passing drop_chest as true marks the chest as already handled.
    /// </summary>
    public void initAward(List<TaskAwardBase> awards_base, bool drop_chest = false)
    {
        is_opened = false;
        is_tap = drop_chest;
        this.awards_base = awards_base;
    }

    void Awake()
    {
        animator_chest = GetComponentInChildren<Animator>();
    }

    void OnMouseDown()
    {
        // A tap counts only while the animator's "start" bool is set and the chest has not been
        // tapped or dropped.
        if (!is_tap && animator_chest.GetBool("start"))
        {
            Dbg.log("BattleChest.OnMouseDown() start tapChest()", true);
            StartCoroutine(tapChest());
        }
    }

    public void openOnFinish()
    {        
        if (is_tap)
            return;
        // Unity cannot start a coroutine on an inactive object, so the chest is activated before
        // the delayed open begins.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        StartCoroutine(openOnFinishDelay(true));
    }

    public void dropBattleChest()
    {
        // Set even when the object is inactive, so OnEnable can repeat the drop later and taps
        // stay blocked.
        is_tap = true;
        if (gameObject.activeSelf)
            StartCoroutine(openOnFinishDelay(false));
    }

    IEnumerator openOnFinishDelay(bool player_won)
    {
        if (player_won)
        {
            if (!is_opened)
            {
                // Gives the player one second to tap the chest before it opens by itself.
                yield return new WaitForSeconds(1.0f);
                if (!is_opened)
                {
                    Dbg.logFormat("BattleChest.openOnFinishDelay( player_won {0} )   start tapChest()", player_won);
                    StartCoroutine(tapChest());
                }
            }
        }
        else
        {
            if (!is_opened)
            {
                Vector3 target_global_pos = gameObject.transform.position;
                // Only the world y changes: the chest slides straight down to y = -5 from its
                // current x and z.
                target_global_pos.y = -5.0f;
                StartCoroutine(TweenUI.tweenGameObjInGlobalPos(gameObject, gameObject.transform.position, target_global_pos, 1.0f, 0.50f));
            }
        }
        if(!player_won)
            Managers.battlePanel().refreshPrizeCount(true);
    }

    IEnumerator tapChest()
    {
        // Both flags are set before the first yield, so a second tap or the auto-open cannot start
        // another opening during the delay.
        is_tap = true;
        is_opened = true;
        animator_chest.SetBool("tap", true);
        Vector3 start_pos = CommonFuncsView.screenPosFrom3D(transform);

        // Example for 4 icons: distance is 50 and coef_y is (13 - 4) / 10 = 0.9. delay3 becomes
        // 0.3 + 0.7 * 4 + 0.5 = 3.6 s. With more than 13 icons coef_y turns negative and the ring
        // flips vertically.
        UInt16 count = countAwardShow();
        float distance = count * 12.5f;
        float coef_y = (13 - count) / 10.0f;
        delay3 = delay0 + delay1 * count + tween1;

        Managers.audioManager().playUI(SoundUIId.BATTLE_CHEST_OPEN);
        yield return new WaitForSeconds(delay0);

        int index = 0;       
        // If spawning throws, the remaining icons are skipped, but the sound, hide and cleanup
        // timers below still start.
        try
        {
            foreach (TaskAwardBase award_base in awards_base)
            {
                // An award with showCount 3 produces three icons, each with its own ring index.
                for (UInt16 i = 0; i < award_base.showCount; i++)
                {
                    spawnAward(award_base, index, count, distance, coef_y, start_pos);
                    index++;
                }                
            }
        }
        catch (Exception exc)
        {
            Dbg.logErr("BattleChest.tapChest()   Exception! {0}", exc);
        }

        StartCoroutine(TweenUI.waitAndDo(tween1 + delay0, playFlySound));

        // Hiding starts after delay2 (0.3 s). Cleanup waits the whole delay3, so every icon has
        // landed and shrunk before it is despawned.
        StartCoroutine(delayBeforeDeleteRune());
        StartCoroutine(delayBeforeHide());        
    }

    private void spawnAward(TaskAwardBase award_base, int index, UInt16 count, float distance, float coef_y, Vector3 start_pos)
    {
        GameObject rune = PoolManager.itemsPool.Spawn(ItemsUIIds.REWARD_ICON, Vector3.zero, Quaternion.identity, Managers.scnManager().dialogsCont.transform);
        LayersManager.changeSortingLayer(rune, "SceneLayer");
        awards_list.Add(rune);
        rune.GetComponent<AwardIconUI>().initAward(award_base);

        // Icons leave 0.2 s apart: index 0 starts at 0.7 s and index 3 at 1.3 s.
        float btm_delay = delay1 + (index * 0.2f);
        bending_params = new TweenUI.BendingParams(btm_delay, tween1, bending, divider, -1.0f, 0.05f);

        // The angle is 2π / count * index. With 4 icons, index 0 sits straight above the chest,
        // index 1 to the right and index 2 below, lowered by distance * coef_y. All of them are
        // then raised 30 units.
        float x = start_pos.x + Mathf.Sin(angle_prizes / count * index) * distance;
        float y = start_pos.y + Mathf.Cos(angle_prizes / count * index) * distance * coef_y;

        rune.transform.position = new Vector3(x, y + 30.0f, 0f);

        StartCoroutine(TweenUI.tweenScaleGameObj(rune, 0.0f, 0.6f, tween0));
        StartCoroutine(TweenUI.bendingMoveGlobal(rune, rune.transform.position, Managers.battlePanel().prizeChestPos, tweenFunc, bending_params));
        // The shrink starts only after the icon's own flight delay plus tween1.
        StartCoroutine(TweenUI.tweenScaleGameObj(rune, rune.transform.localScale.x, 0.0f, tween1, tween1 + btm_delay));
    }

    private UInt16 countAwardShow()
    {
        UInt16 count = 0;
        foreach (TaskAwardBase award_base in awards_base)
            count += award_base.showCount;
        return count;
    }

    void playFlySound()
    {
        Managers.audioManager().playUI(SoundUIId.AMULET_WHOOSH);
    }

    void tweenFunc()
    {
        Managers.battlePanel().refreshPrizeCount(false);
        Managers.audioManager().playUI(SoundUIId.AMULET_PICK);
    }

    IEnumerator delayBeforeDeleteRune()
    {
        yield return new WaitForSeconds(delay3);
        clearRuneItemUis();
    }

    private void clearRuneItemUis()
    {
        // Stops every coroutine this chest started, so no tween keeps moving or scaling an icon
        // after it has returned to the pool.
        StopAllCoroutines();
        foreach (GameObject rune in awards_list)
        {
            // Icons were shrunk to zero, so the scale is restored before pooling. Otherwise a
            // reused icon would start invisible.
            rune.transform.localScale = Vector3.one;
            PoolManager.itemsPool.Despawn(rune);
        }
        awards_list.Clear();
    }

    IEnumerator delayBeforeHide()
    {
        yield return new WaitForSeconds(delay2);        
        hideChest();   
    }

    void hideChest()
    {
        animator_chest.SetBool("end", true);
        awards_base.Clear();
    }

    void OnEnable()
    {
        if (is_tap)
            dropBattleChest();
    }

    void OnDisable()
    {
        // Icons must go back to the pool even when the chest is hidden mid-animation, and the
        // flags are cleared for the next battle.
        clearRuneItemUis();
        setVariableToDefault();
    }

    private void setVariableToDefault()
    {
        is_opened = false;
        is_tap = false;
    }
}
