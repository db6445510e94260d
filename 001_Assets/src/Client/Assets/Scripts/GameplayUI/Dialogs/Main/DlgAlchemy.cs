/*
 * Runs the alchemy dialog, which exchanges crystals for gold. show reads the crystal cost and gold
 * yield from MainModel, colours the cost by affordability and the turn counter by the daily VIP
 * limit, and enables OK only when both checks pass. Start does the first draw; later enables
 * redraw through is_started, and money events redraw everything except the next-VIP hint. A
 * successful click plays a glow plus gold and crystal flight tweens. Pressing down on OK opens a
 * need-money or need-VIP dialog based on the VIP availability computed by the last show.
 */
using UnityEngine;

public class DlgAlchemy : DlgBase
{
	tk2dTextMesh tm_gold_count;
    tk2dTextMesh tm_crystal_count;
    tk2dTextMesh tm_turns_count;
    tk2dTextMesh tm_next_vip_turns;

    GameObject go_gold;
    GameObject go_crystal;
    Transform tr_vip_spaces_pos;
    VipLevelUI vip_level_ui;

    HumanPerson hp;

    int crystal_count;
    int gold_count;
    byte need_vip_level;
    bool has_crystal;
    bool available_by_vip;
    /// <summary>
    /// OnEnable runs before Start on the first activation. This flag keeps that first OnEnable from
    /// drawing, so Start does the first draw and later enables redraw.
    /// </summary>
    bool is_started;

    ParticleUIBase particle_ui;

    protected override void Awake()
    {
        tm_gold_count = transform.Find("ContentDlg/Content/OutGold/GoldCount").GetComponent<tk2dTextMesh>();
        tm_crystal_count = transform.Find("ContentDlg/Content/InCrystal/CrystalCount").GetComponent<tk2dTextMesh>();
        tm_turns_count = transform.Find("ContentDlg/Content/TextTimes").GetComponent<tk2dTextMesh>();
        tm_next_vip_turns = transform.Find("ContentDlg/Content/TextTimes/TextAdded").GetComponent<tk2dTextMesh>();

        go_gold = transform.Find("ContentDlg/Content/OutGold/IconGold").gameObject;
        go_crystal = transform.Find("ContentDlg/Content/InCrystal/IconCrystal").gameObject;

        tr_vip_spaces_pos = transform.Find("ContentDlg/Content/TextTimes/TextAdded/TextEmptyForVip").transform;

        vip_level_ui = GetComponentInChildren<VipLevelUI>();

        btn_ok.action_click += onClickTurn;
        btn_ok.action_down += onDownTurn;
        base.Awake();
    }

	void OnEnable()
    {
        ClientEventManagerMain.onViewerMoney += onViewerMoney;

		if(is_started)
        {
            show();
        }
    }

    void Start()
    {
        is_started = true;
        show();
    }

	void OnDisable()
    {
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;
        // Any running glow is removed when the dialog hides. The particle root is found lazily
        // through particleUI.
        particleUI.despawnParticle();
    }

    void show(bool redraw_vip = true)
    {
        hp = GlobalCache.p_viewer;
        crystal_count = MainModel.crystalMoneyForAlchemy();
        gold_count = MainModel.goldMoneyByAlchemy();
        
        // The cost shows red when it is not affordable, and the turn counter shows red once
        // today's VIP alchemy limit is reached.
        has_crystal = hp.hasCrystalMoney(crystal_count, false);
        available_by_vip = VipModel.canAlchemyToday();
        
        tm_gold_count.text = gold_count.ToString();

        tm_crystal_count.textureGradient = (int) ((has_crystal) ? TextGradient.WAX : TextGradient.RED);
        tm_crystal_count.text = crystal_count.ToString();

        TextGradient tgVipTurns = available_by_vip ? TextGradient.YELLOW : TextGradient.RED;
        tk2dTextMeshExpands.scaledTextWith2Colors(tm_turns_count, DialogsS.DLG_ALCHEMY_TURNS,
            tgVipTurns, hp.alchemies_today, hp.vip_info.maxAlchemiesPerDay());

		btn_ok.setInteractive(has_crystal && available_by_vip);

        // Money updates pass false, which refreshes only the cost, gold and turn texts and leaves
        // the next-VIP hint as drawn.
        if(!redraw_vip)
            return;

        byte added_alchemies_per_day = 0;
        // need_vip_level is kept in a field because onDownTurn uses it for the need-VIP dialog.
        need_vip_level = VipModel.nextVipLevel_And_AddedAlchemiesPerDay(out added_alchemies_per_day);

        // The hint appears only when a higher VIP level adds alchemies per day.
        if(added_alchemies_per_day > 0)
        {
             tm_next_vip_turns.gameObject.SetActive(true);
             tk2dTextMeshExpands.textWith2Colors(tm_next_vip_turns, DialogsS.DLG_BUY_ENERGY_ADDED, TextGradient.GREEN, added_alchemies_per_day);

             vip_level_ui.drawLevel(need_vip_level);

             // The VIP icon placeholder is moved to the measured width of the hint text, so the
             // level icon follows the text at any language or length.
             float tbb_x = tm_next_vip_turns.GetEstimatedMeshBoundsForString(tm_next_vip_turns.text).size.x;
             tr_vip_spaces_pos.localPosition = new Vector3(tbb_x, 0f);
        }
        else
        {
             tm_next_vip_turns.gameObject.SetActive(false);
        }
    }

    void onClickTurn()
    {
        // Effects play only when the exchange succeeds. The gold tween flies from the dialog's
        // gold icon to the top panel, and the crystal tween flies from the top panel to the
        // dialog's crystal icon.
        if(MainModel.alchemy())
        {
            particleUI.spawnParticle(ParticleUIIds.GLOW_3, sorting_layer_name, 0.75f);

            TweenUIResources tr_gold = TweenUIResourcesManagerUI.getFreeTweenResources();
            tr_gold.setSetting(go_gold.gameObject, 0.5f, 0f, 0.3f, -2f, 1f, 0.40f);
            tr_gold.tweenGold(gold_count, Managers.upPanel().getGoldPos(), null);

            TweenUIResources tr_crystal = TweenUIResourcesManagerUI.getFreeTweenResources();
            tr_crystal.setSetting(Managers.upPanel().crystalGo(), 0.5f, 0f, 0.3f, -2f, 1f, 0.50f);
            tr_crystal.tweenCrystal(crystal_count, go_crystal.transform.position, null);
        }
    }

    void onViewerMoney(MoneyInfo money)
    {
        show(false);
    }

    void onDownTurn()
    {
        // Within the VIP limit, the missing resource is treated as crystals; otherwise the dialog
        // asks for the VIP level that adds more turns.
        if(available_by_vip)
        {
            Managers.dlgManager().AddDlgNeedMoney(0, crystal_count, true);
        }
        else
        {
            Managers.dlgManager().AddDlgNeedVip(need_vip_level, DialogsS.DLG_NEED_VIP_FOR_ALCHEMIES, DlgNeedMoney.VipDlgId.DEFAULT);
        }
    }

    /// <summary>
    /// Finds the particle root the first time it is used, so that OnDisable and onClickTurn share
    /// one component.
    /// </summary>
    ParticleUIBase particleUI
    {
        get
        {
            if(particle_ui == null)
            {
               particle_ui = transform.Find("ContentDlg/Content/SpriteArrow/ParticleRoot").GetComponent<ParticleUIBase>();
            }
            return particle_ui;
        }
    }

    protected override void onChangeLanguage()
    {
		setTitle(BaseS.ALCHEMY);
        btn_ok.setName(BaseS.TURN);
    }
}
