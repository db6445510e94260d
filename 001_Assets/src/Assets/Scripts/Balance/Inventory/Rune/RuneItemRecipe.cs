/*
 * Drives the recipe panel of the rune dialog: it shows one craftable rune, its gold cost, owned
 * count and up to three required parts, and assembles the rune on request. The parent DlgRuneItem
 * keeps a path (stack) of runes the player has drilled into; init and addNewRuneToPath push onto
 * it, onClickRevert pops it, and initLastRune redraws whatever is then on top. setNewRune is the
 * single redraw routine and runs again after money changes and after a successful assembly. A
 * successful collect plays the part tweens, waits for them, then fires refresh events and redraws.
 * A pulse tween with a particle (tuneRune) can be played on the rune icon, and OnDisable cancels
 * it.
 */
using System.Collections;
using UnityEngine;

public class RuneItemRecipe : MonoBehaviour
{
    /// <summary>
    /// Parent dialog that owns the rune path and the find/other content panels this recipe hands
    /// off to.
    /// </summary>
    DlgRuneItem dlg_rune_item;
    RuneItemUI rune_item_ui;
    tk2dTextMesh txt_rune_count;
    tk2dTextMesh txt_title;
    tk2dTextMesh txt_gold_title;
    tk2dTextMesh txt_gold_value;
    ButtonScript btn_collect;
    GameObject go_arrow;
    GridLayout gl_content_part;
    /// <summary>
    /// Part slots found under this object; slot index i shows requirement reqN with N equal to i,
    /// so at least three slots are needed when req2 is set.
    /// </summary>
    RuneItemPartUI[] rune_item_part_uis;
    /// <summary>
    /// Null when the recipe was opened without a hero; OnCollected uses this to choose between the
    /// chest and unit refresh events.
    /// </summary>
    UnitHero unit;
    RuneItem rune_item;
    /// <summary>
    /// Cached result of RuneModel.canRuneBeAssemble from the last setNewRune, exposed through
    /// canCollectRune.
    /// </summary>
    bool can_rune_be_assembled;
    /// <summary>
    /// Non-null while the pulse tween runs; tuneRune ignores calls until runeToNoramlSize clears
    /// it.
    /// </summary>
    IEnumerator rune_tune_corutine;
    const float RUNE_SCALE_NORMAL = 1.0f;
    const float RUNE_SCALE_BIG = 1.3f;
    const float RUNE_TIME_TO_NEW = 0.08f;
    const float RUNE_TIME_TO_BACK = 0.025f;
    ParticleUIBase particle_ui;
    /// <summary>
    /// Every child is looked up by name, so renaming or moving one of these objects in the prefab
    /// makes Find return null and Awake throw.
    /// </summary>
    void Awake()
    {
        dlg_rune_item = GetComponentInParent<DlgRuneItem>();
        txt_title = transform.Find("TextRuneName").GetComponent<tk2dTextMesh>();
        btn_collect = transform.Find("ButtonCollect").GetComponent<ButtonScript>();
        Transform content_recipe = transform.Find("Content_Recipe");
        rune_item_ui = content_recipe.GetComponentInChildren<RuneItemUI>();
        txt_rune_count = content_recipe.Find("TextCount").GetComponentInChildren<tk2dTextMesh>();
        go_arrow = content_recipe.Find("SpriteArrow").gameObject;
        gl_content_part = content_recipe.Find("Content_Part").GetComponent<GridLayout>();
        rune_item_part_uis = GetComponentsInChildren<RuneItemPartUI>();
        Transform gold_cont = content_recipe.Find("Gold_Cont");
        txt_gold_title = gold_cont.Find("TextTitle").GetComponent<tk2dTextMesh>();
        txt_gold_value = gold_cont.Find("TextValue").GetComponent<tk2dTextMesh>();
        ButtonScript btn_to_vasha = transform.Find("ButtonRevert").GetComponent<ButtonScript>();

        btn_to_vasha.action_click += onClickRevert;
        btn_collect.action_click += onClickBtnCollect;
        btn_collect.onDownUIItem += onDownBtnCollect;

        // onChangeLanguage is called at once so labels are filled before first display; it writes
        // txt_title, which setNewRune later replaces with the rune's name.
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    /// <summary>
    /// Redraws the panel for rune_item. The rune is stored before the assembly check, so
    /// onViewerMoney and OnCollected redraw the same rune later. A rune that cannot be assembled is
    /// handed to the dialog's find content and the rest of the panel keeps its previous values.
    /// </summary>
    public void setNewRune(RuneItem rune_item)
    {
        this.rune_item = rune_item;
        Dbg.logFormat("RuneItemRecipe.initRuneItemRecipe( RuneItem {0} )", rune_item);


        if (!rune_item.isRuneAssembly())
        {
            dlg_rune_item.showFindContent(rune_item);
            return;
        }

        rune_item_ui.initRuneItem(rune_item);
        int gold = rune_item.gold_cost;
        txt_title.text = string.Format("{0}", ShopRuneInfoStrings.getRuneItemInfo(rune_item.rune_item_id).full_name);
        txt_gold_value.text = string.Format("{0}", gold);
        // Gradient 1 is used when the viewer can pay the gold cost and 7 when not.
        txt_gold_value.textureGradient = GlobalCache.p_viewer.hasGoldMoney(gold) ? 1 : 7;
        txt_rune_count.text = string.Format("{0}", GlobalCache.p_viewer.getRunesCnt(rune_item.rune_item_id));

        setRunePartsValue(rune_item.reqs);

        can_rune_be_assembled = RuneModel.canRuneBeAssemble(rune_item);
        btn_collect.setInteractive(can_rune_be_assembled);
    }

    /// <summary>
    /// Entry point from outside: remembers the hero (may be null), draws the rune and pushes it as
    /// the first step of the dialog's path.
    /// </summary>
    public void init(UnitHero unit, RuneItem rune_item)
    {
        this.unit = unit;
        setNewRune(rune_item);

        dlg_rune_item.addPathItem(rune_item);
    }

    public void addNewRuneToPath(RuneItem rune_item)
    {
        setNewRune(rune_item);

        dlg_rune_item.addPathItem(rune_item);
    }

    /// <summary>
    /// Hides every part slot, then re-enables only requirements with a nonzero item id. Example:
    /// req0 and req2 set, req1 empty gives count_req 2, slots 0 and 2 visible, slot 1 hidden, arrow
    /// shown and updatePos(1); with no requirements the arrow is hidden and updatePos gets -1.
    /// </summary>
    void setRunePartsValue(RuneReqs rune_reqs)
    {
        for (int i = 0; i < rune_item_part_uis.Length; i++)
        {
            rune_item_part_uis[i].gameObject.SetActive(false);
        }
        int count_req = 0;
        setRunePart(rune_reqs.req0, 0, ref count_req);
        setRunePart(rune_reqs.req1, 1, ref count_req);
        setRunePart(rune_reqs.req2, 2, ref count_req);

        go_arrow.SetActive(count_req > 0);
        gl_content_part.updatePos(count_req - 1);
    }

    void setRunePart(ComplexRuneItemReq req, int index, ref int count_req)
    {
        // The id is compared after a cast to ushort, so an id of zero means the requirement slot
        // is empty.
        if ((ushort)req.req_item_id > 0)
        {
            count_req++;
            rune_item_part_uis[index].gameObject.SetActive(true);
            rune_item_part_uis[index].initRuneItemPart(req.req_item_id, req.req_item_count);
        }
    }

    /// <summary>
    /// Pops the current rune off the dialog path and shows the one beneath it, or closes the recipe
    /// content when the path is empty.
    /// </summary>
    public void onClickRevert()
    {
        Dbg.log("RuneItemRecipe.onClickRevert()");
        dlg_rune_item.removePathItem(rune_item);
        initLastRune();
    }

    public void initLastRune()
    {
        RuneItem last_rune = dlg_rune_item.getPathCurRuneItem();
        if (last_rune != null)
        {
            dlg_rune_item.hideFindContent();
            setNewRune(last_rune);
        }
        else
            dlg_rune_item.hideOtherContent();

        setActiveParticle(false);
    }

    /// <summary>
    /// Plays the pulse on the rune icon: the particle is despawned and spawned again so it
    /// restarts, then the icon scales from 1.0 to 1.3 in 0.08 s and back in 0.025 s. A call while a
    /// pulse is running is ignored.
    /// </summary>
    public void tuneRune()
    {
        if(rune_tune_corutine != null)
            return;

        setActiveParticle(false);
        setActiveParticle(true);

        rune_tune_corutine = TweenUI.scaleOriginalToNewAndBack( rune_item_ui.gameObject, RUNE_SCALE_NORMAL, RUNE_SCALE_BIG, RUNE_TIME_TO_NEW, RUNE_TIME_TO_BACK, 0.0f, 0.0f, runeToNoramlSize);
        StartCoroutine(rune_tune_corutine);
    }

    public Vector3 getRunePos() {
        return rune_item_ui.transform.position;
    }
        

    /// <summary>
    /// Completion callback of the pulse and also called from OnDisable; it forces scale back to 1
    /// and stops the coroutine so an interrupted pulse never leaves the icon enlarged.
    /// </summary>
    void runeToNoramlSize()
    {
        rune_item_ui.transform.localScale = new Vector3(RUNE_SCALE_NORMAL, RUNE_SCALE_NORMAL, RUNE_SCALE_NORMAL);
        if (rune_tune_corutine != null)
            StopCoroutine(rune_tune_corutine);
        rune_tune_corutine = null;
    }

    void setActiveParticle(bool enable)
    {
        if (enable)
            particleUI.spawnParticle(ParticleUIIds.PARTICLE_RUNE_CRAFT, dlg_rune_item.sorting_layer_name);
        else
            particleUI.despawnParticle();
    }

    void OnEnable()
    {
        ClientEventManagerMain.onViewerMoney += onViewerMoney;
    }

    /// <summary>
    /// Leaving the screen unsubscribes from money updates, cancels any pulse and removes the
    /// particle.
    /// </summary>
    void OnDisable()
    {
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;

        setActiveParticle(false);
        runeToNoramlSize();
        particleUI.despawnParticle();
    }

    /// <summary>
    /// Any money change redraws the rune so the gold colour and the collect button's interactivity
    /// follow the new balance.
    /// </summary>
    void onViewerMoney(MoneyInfo money)
    {
        setNewRune(rune_item);
    }

    /// <summary>
    /// The button is disabled before assembling; setNewRune inside OnCollected re-enables it from
    /// canRuneBeAssemble. On failure the current rune is popped off the path instead.
    /// </summary>
    void onClickBtnCollect()
    {
        btn_collect.setInteractive(false);
        if (RuneModel.assembleRune(rune_item.rune_item_id, 1))
        {
            float rune_tween_time = 0.0f;
            // The wait uses the duration returned by the last active part's tweenResources, not
            // the longest one.
            for (int i = 0; i < rune_item_part_uis.Length; i++)
            {
                if(rune_item_part_uis[i].gameObject.activeSelf)
                    rune_tween_time = rune_item_part_uis[i].tweenResources();
            }
            StartCoroutine(TweenUI.waitAndDo(rune_tween_time, OnCollected));
        }
        else
        {
            string str = string.Format("RuneModel.assembleRune( rune_item_id {0}, count {1} )   return false", rune_item.rune_item_id, 0);
            Dbg.log("RuneItemRecipe.onClickBtnCollect()" + str);
            onClickRevert();
        }
    }

    /// <summary>
    /// Press handler on the collect button: with enough gold for the cost a tooltip is attached to
    /// the button, otherwise the need-money dialog opens with the rune's gold cost.
    /// </summary>
    void onDownBtnCollect(tk2dUIItem uiitem)
    {
        if (GlobalCache.p_viewer.hasGoldMoney(rune_item.gold_cost))
        {
            Managers.tipManager().AddTooltipInfo(BaseS.NOT_ENOUGH_RUNES, uiitem);
        }
        else
        {
            Managers.dlgManager().AddDlgNeedMoney((int)rune_item.gold_cost);
        }
    }

    /// <summary>
    /// Runs after the part tweens: sends the chest or unit refresh event depending on whether a
    /// hero was given, redraws this rune, then lets the dialog and hero info update.
    /// </summary>
    void OnCollected()
    {
        if (unit == null)
            SkyViewEventManager.onRefreshChestRune();
        else
            SkyViewEventManager.onRefreshUnitRune();

        setNewRune(rune_item);

        dlg_rune_item.reInitInfoRune();

        UIEventManager.heroInfoCollectRunes();
    }

    void onChangeLanguage()
    {
        txt_title.text = DialogsS.DLG_RUNE_ITEM_INFO_BTN_RECIPE;
        txt_gold_title.text = BaseS.PRICE;

        btn_collect.setName(DialogsS.DLG_RUNE_ITEM_RECIPE_BTN_COLLECT);
    }

    public bool canCollectRune {
        get {
            return can_rune_be_assembled;
        }
    }
    public ButtonScript buttonCollect {
        get {
            return btn_collect;
        }
    }

    /// <summary>
    /// Looked up lazily in children on first use and cached in particle_ui.
    /// </summary>
    ParticleUIBase particleUI {
        get {
            if (particle_ui == null) {
                particle_ui = (ParticleUIBase)transform.GetComponentInChildren<ParticleUIBase> ();
            }
            return particle_ui;
        }
    }
}
