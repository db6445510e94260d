/*
 * Animates a row of inventory slots between two layouts: a default one (start_pos, larger scale,
 * image-only, no scrolling) and a vertical "line" used in the shop (finish_pos, smaller scale,
 * full info, scrolling when the unit has enough slots). onAnimateToLine and onAnimateToDefault
 * start per-slot position and scale tweens, tween the container, and schedule delayed per-slot
 * display-mode switches. is_in_shop_position records which layout was last requested, so
 * refreshInvetoryPositionIfInShopState can snap straight back into the line. A 10-second repeating
 * coroutine calls checkAndAnimate on every slot; it is restarted on enable, on char-edit init and
 * after returning to default. animateRemoveItem hides one slot, slides the dressed slots after it
 * up by one line position and flies a placeholder slot in from the right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InventoryAnimatorUI : MonoBehaviour 
{
    public InventoryUI[] inventory_obj;
    public Vector3[] start_pos;
    public Transform pharos;
    public Transform parent;
    public GameObject inventory_cont;
    public InventoryUI inventory_for_move;
    
    /// <summary>
    /// Local position of inventory_cont in the default layout; tweenContToLine always starts from
    /// here and tweenContToDefault returns here.
    /// </summary>
    Vector3 DEFAULT_INVENTORY_POSXY = new Vector3(300, 222);
    public const float INVENTORY_CONTENT_LENGTH = 760f;
    public const int MAX_SLOTS_WITHOUT_SCROLL = 6;
    private const float INVENTORY_MIN_SCALE = 0.627f;
    private const float INVENTORY_MAX_SCALE = 0.76f;
    private const int INVENTORY_SCROLL_POSX = 190;
    private const int INVENTORY_SCROLL_POS_Y_DEF = 250;
    private const int INVENTORY_SCROLL_POS_Y_QUA = 330;
    /// <summary>
    /// Line-layout positions, built in Awake with one entry per start_pos entry and indexed by the
    /// same slot index as inventory_obj.
    /// </summary>
    private Vector3[] finish_pos;
    /// <summary>
    /// Set by onAnimateToLine and cleared by onAnimateToDefault.
    /// </summary>
    private bool is_in_shop_position = false;
    private tk2dUIScrollableArea scroll_script;
    /// <summary>
    /// Handle to the running lock-animator loop, kept so a restart can stop the previous loop
    /// first.
    /// </summary>
    private Coroutine lock_animator_coroutine = null;



    //-------------  events  -------------
    private void Awake()
    {
        this.scroll_script = this.transform.Find("InventoryCont").GetComponent<tk2dUIScrollableArea>();
        this.scroll_script.ContentLength = INVENTORY_CONTENT_LENGTH;
        inventory_for_move.setShowModeFull(true);
        
        // finish_pos needs at least two start positions: x is the midpoint of the first two start
        // x values, y starts 15 above the first one, and each following slot is 95 lower. For
        // example, start x values 101 and 300 give (int)401/2 = 200, and a first y of 50 gives y
        // values 65, -30, -125 and so on.
        this.finish_pos = new Vector3[this.start_pos.Length];
        int x = (int)(this.start_pos[0].x + this.start_pos[1].x)/2;
        int y = (int)this.start_pos[0].y + 15;
        int z = (int)this.start_pos[0].z;
        int delta_y = 95;

        for (int i = 0; i < this.start_pos.Length; ++i)
            this.finish_pos[i] = new Vector3(x, y - delta_y * i, z);
        return;
    }




    //  EVENT MANAGER
    private void OnEnable()
    {
        SkyViewEventManager.onCharEditInit += onCharEditInit;
        // Each enable restarts the 10-second loop, so the first tick comes 10 s after the object
        // is shown.
        startUpdateLockAnimatorCoroutine();
        return;
    }

    private void OnDisable()
    {
        SkyViewEventManager.onCharEditInit -= onCharEditInit;
        return;
    }
    //  END EVENT MANAGER

    private void onCharEditInit()
    {
        updateLockAnimatorAndRefreshTime();
        return;
    }
    //-------------  end of events  -------------


    //-------------  functions  -------------
    private void startUpdateLockAnimatorCoroutine()
    {
        // The old handle goes to myStopCoroutine before a new loop starts, so that restarting does
        // not leave two loops ticking.
        MonoBehaviourExpands.myStopCoroutine(this, ref this.lock_animator_coroutine);
        this.lock_animator_coroutine = StartCoroutine(this.updateLockAnimatorCoroutene());
        return;
    }


    public void setInventoryToDefaultPosition()
    {
        
        // The default layout never scrolls. Each slot is put back at its start position, at the
        // larger scale and in image-only mode, with no tween.
        this.scroll_script.enabled = false;
        for (int i = 0; i < this.inventory_obj.Length; ++i)
        {
            InventoryUI obj = this.inventory_obj[i];
            obj.setShowModeFull(false);
            obj.transform.localPosition = this.start_pos[i];
            obj.transform.localScale = new Vector3(INVENTORY_MAX_SCALE, INVENTORY_MAX_SCALE, INVENTORY_MAX_SCALE);
        }
        
        this.inventory_cont.transform.localPosition = DEFAULT_INVENTORY_POSXY;
        return;
    }



    public void refreshInvetoryPositionIfInShopState()
    {
        // StartCoroutine cannot run on an inactive object, so nothing is done while the panel is
        // hidden.
        if (!gameObject.activeInHierarchy)
            return;

        if (this.is_in_shop_position)
            this.onAnimateToLine(0, 0, 0);
        return;
    }


    public void onAnimateToLine(float animate_full_time, float animate_move_time, float animate_delay_offset = 0.04f)
    {
        int i = 0;
        foreach (InventoryUI obj in this.inventory_obj)
        {
            obj.gameObject.SetActive(true);
            // Slot i waits offset*i and moves for offset*i less, so every slot arrives at
            // animate_move_time. For example, with a move time of 0.5 and the default offset of
            // 0.04, slot 3 waits 0.12 and moves for 0.38.
            this.StartCoroutine(TweenUI.tweenGameObjInLocalPos(obj.gameObject, start_pos[i], finish_pos[i], animate_move_time - animate_delay_offset * i, animate_delay_offset*i));
            this.StartCoroutine(TweenUI.tweenScaleGameObj(obj.gameObject, INVENTORY_MAX_SCALE, INVENTORY_MIN_SCALE, animate_move_time));
            ++i;
        }


        this.tweenContToLine(animate_move_time);
        this.setInventoryFullInfo(animate_full_time, animate_move_time);
        this.is_in_shop_position = true;
        return;
    }


    public void onAnimateToDefault(float animate_full_time, float animate_move_time)
    {
        int i = 0;
        foreach(InventoryUI obj in inventory_obj)
        {
            obj.gameObject.SetActive(true);
            // The move back waits animate_full_time - animate_move_time, so the slots change to
            // image-only before they move. With a full time of 1.0 and a move time of 0.3, they
            // move from 0.7 to 1.0.
            this.StartCoroutine(TweenUI.tweenGameObjInLocalPos(obj.gameObject, finish_pos[i], start_pos[i], animate_move_time, animate_full_time - animate_move_time));
            this.StartCoroutine(TweenUI.tweenScaleGameObj(obj.gameObject, INVENTORY_MIN_SCALE, INVENTORY_MAX_SCALE, animate_move_time, animate_full_time - animate_move_time));
            ++i;
        }

        this.tweenContToDefault(animate_full_time, animate_move_time);
        this.setInventoryImgOnly(animate_full_time, animate_move_time);
        this.is_in_shop_position = false;

        // Once the whole animation is over, the loop timer is reset and the slots are checked
        // without starting their animation.
        this.StartCoroutine(TweenUI.waitAndDo(animate_full_time, updateLockAnimatorAndRefreshTime));

        return;
    }


    public static bool hasEnoughSlotsToScroll
    {
        get
        {
            // True when the current char-edit unit has at least 6 unlocked slots; read fresh on
            // every access.
            return Managers.charEditPanel().getUnit.items_holder.unlockedSlots >= 6 ? true : false;
        }
    }

    private void setInventoryFullInfo(float animate_full_time, float animate_move_time)
    {
        bool is_scrollable = InventoryAnimatorUI.hasEnoughSlotsToScroll;
        // A list that cannot scroll is reset to its top so that no slot stays scrolled out of
        // view.
        if (!is_scrollable)
            this.scroll_script.contentContainer.transform.localPosition = Vector3.zero;

        this.scroll_script.enabled = is_scrollable;

        // Slot i switches to full info at move + (i+1)*delta, top slot first. With a full time of
        // 1.0 and a move time of 0.3, delta is 0.1, so slot 0 switches at 0.4 and slot 5 at 0.9.
        float anim_delta_time = (animate_full_time - animate_move_time) / 7;

        int i = 0;
        foreach (InventoryUI inventory in this.inventory_obj)
        {
            // Colliders are turned off before the mode switch.
            inventory.disableColliders();
            this.StartCoroutine(TweenUI.waitAndDo(animate_move_time + (i + 1) * anim_delta_time, 
                ()=>inventory.setShowModeFull(true)));
            ++i;
        }
        return;
    }

    private void setInventoryImgOnly(float animate_full_time, float animate_move_time)
    {
        this.scroll_script.contentContainer.transform.localPosition = Vector3.zero;
        this.scroll_script.enabled = false;

        float anim_delta_time = (animate_full_time - animate_move_time) / 7;
        // With the move time zeroed, the switches start at once and run in reverse order, last
        // slot first, before the slots move. With a full time of 1.0, a move time of 0.3 and 6
        // slots, slot 5 switches at 0.1 and slot 0 at 0.6.
        animate_move_time = 0;

        int i = 0;
        foreach (InventoryUI inventory in this.inventory_obj)
        {
            inventory.disableColliders();
            this.StartCoroutine(TweenUI.waitAndDo(animate_move_time + (inventory_obj.Length - i) * anim_delta_time,
                ()=>inventory.setShowModeFull(false)));
            ++i;
        }
        return;
    }

    private void tweenContToLine(float animate_move_time)
    {
        Vector3 tmp = Vector3.zero;
        // The target x is 190 left of half the screen width, the y depends on whether the screen
        // is quad, and x moves a further 30 left when the shop uses the next button.
        tmp.x = CommonFuncsView.halfScreenSize.x - INVENTORY_SCROLL_POSX;
        tmp.y = CommonFuncsView.isScreenQuad ? INVENTORY_SCROLL_POS_Y_QUA : INVENTORY_SCROLL_POS_Y_DEF;
        tmp.z = 0;

        if( Managers.charEditPanel().animator.isUseNextButtonInShop)
            tmp.x -= 30;

        // The tween starts from DEFAULT_INVENTORY_POSXY rather than the current position, so the
        // container jumps there first if it is elsewhere.
        this.StartCoroutine(TweenUI.tweenGameObjInLocalPos(this.inventory_cont, DEFAULT_INVENTORY_POSXY, tmp, animate_move_time));
        return;
    }

    private void tweenContToDefault(float animate_full_time, float animate_move_time)
    {
        // The tween starts from wherever the container is now and is delayed like the slot tweens
        // in onAnimateToDefault.
        this.StartCoroutine(TweenUI.tweenGameObjInLocalPos(this.inventory_cont,
                                                            this.inventory_cont.transform.localPosition,
                                                            DEFAULT_INVENTORY_POSXY, 
                                                            animate_move_time, animate_full_time - animate_move_time));
        return;
    }

    public void animateRemoveItem(int item_id, float time = 0.5f)
    {
        // item_id is a slot index. Out-of-range indices are ignored, and so is a call when no slot
        // is dressed.
        if (item_id < 0 || item_id >= this.inventory_obj.Length)
            return;

        int last_item_inventory_idx = this.getLastItemInventoryIdx();
        if (last_item_inventory_idx < 0)
            return;

        this.inventory_obj[item_id].gameObject.SetActive(false);
        this.inventory_for_move.gameObject.SetActive(true);
        this.inventory_for_move.empty();

        // The placeholder starts 350 world units to the right of the last dressed slot and flies
        // into that slot's current position, while slots item_id+1..last move to the line
        // positions one above them. For example, removing slot 1 when slot 4 is the last dressed
        // one moves slots 2, 3 and 4 to finish_pos 1, 2 and 3.
        Vector3 last_pos = this.inventory_obj[last_item_inventory_idx].transform.position;
        Vector3 begin_pos = last_pos;
        begin_pos.x += 350;
        for (int i = item_id + 1; i <= last_item_inventory_idx; ++i)
            this.StartCoroutine(TweenUI.tweenGameObjInLocalPos(this.inventory_obj[i].gameObject, this.inventory_obj[i].transform.localPosition, this.finish_pos[i - 1], time));

        this.StartCoroutine(TweenUI.tweenGameObjInGlobalPos(this.inventory_for_move.gameObject, begin_pos, last_pos, time));
        this.StartCoroutine(TweenUI.waitAndDo(time, () => { this.inventory_for_move.gameObject.SetActive(false); }, 1));

        // The shop chest collider stays off for the length of the animation and is turned back on
        // by the delayed call.
        Managers.charEditPanel().chest_chop.setActiveShopChestCollider(false);
        this.StartCoroutine(TweenUI.waitAndDo(time, () => { Managers.charEditPanel().chest_chop.setActiveShopChestCollider(true); }, 1));

        return;
    }

    /// <summary>
    /// Returns the highest index whose slot is dressed, even when lower slots are empty, or -1 if
    /// no slot is dressed.
    /// </summary>
    private int getLastItemInventoryIdx()
    {
        int last_item_inventory_idx = -1;
        for (int i = 0; i < this.inventory_obj.Length; ++i)
        {
            if (this.inventory_obj[i].isDressed())
                last_item_inventory_idx = i;
        }

        return last_item_inventory_idx;
    }

    public void setActiveInventoryCollider(bool is_active)
    {
        foreach (InventoryUI inventory in this.inventory_obj)
            inventory.inventory_full.enabled = is_active;
        return;
    }

    
    /// <summary>
    /// Ticks every 10 s with animation allowed, until the loop is stopped.
    /// </summary>
    IEnumerator updateLockAnimatorCoroutene()
    {
        while (true)
        {
            yield return new WaitForSeconds(10.0f);
            this.updateLockAnimator();
        }
    }

    void updateLockAnimator(bool can_start_animation = true)
    {
        foreach (InventoryUI inventory in this.inventory_obj)
            inventory.checkAndAnimate(can_start_animation);
    }

    void updateLockAnimatorAndRefreshTime()
    {
        // Restarting pushes the next tick a full 10 s away; the immediate check passes false, so
        // no slot starts its animation now.
        this.startUpdateLockAnimatorCoroutine();
        updateLockAnimator(false);
        return;
    }
}
