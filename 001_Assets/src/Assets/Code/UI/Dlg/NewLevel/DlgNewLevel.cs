/*
 * Level-up reward dialog: initDlgNewLevel shows the new level with a particle effect and counts
 * the gold and crystal rewards up from 0 over 0.25 s. Pressing OK sends gold and crystal icons
 * flying to the upper panel counters, counts both texts back down to 0 over time_add after
 * delay_add, closes after 0.4 s and, when allowed, asks for the nickname dialog. The particle is
 * removed whenever the dialog is disabled.
 */
using UnityEngine;

public class DlgNewLevel : DlgBase
{
    private LevelInfoUI level_info_ui;
    private tk2dTextMesh txt_gold;
    private tk2dTextMesh txt_crystal;
    private tk2dTextMesh txt_bonus;

    private GameObject icon_gold;
    private GameObject icon_crystal;

    /// <summary>
    /// Reward amounts stored by initDlgNewLevel for the OK animation, so init must run before OK is
    /// clicked.
    /// </summary>
    private int gold_count;
    private int crystal_count;

    private ParticleUIBase particle_ui = null;

    /// <summary>
    /// Duration and delay of the count-down of the reward texts on OK.
    /// </summary>
    float time_add = 0.5f;
    float delay_add = 0.1f;

    protected override void Awake()
    {
        level_info_ui = GetComponentInChildren<LevelInfoUI>();
        txt_gold = transform.Find("ContentDlg/PosMoney/valueGold").GetComponent<tk2dTextMesh>();
        txt_crystal = transform.Find("ContentDlg/PosMoney/valueCrystal").GetComponent<tk2dTextMesh>();
        txt_bonus = transform.Find("ContentDlg/PosMoney/textBonus").GetComponent<tk2dTextMesh>();

        icon_gold = transform.Find("ContentDlg/PosMoney/iconGold").gameObject;
        icon_crystal = transform.Find("ContentDlg/PosMoney/iconCrystal").gameObject;

        btn_ok.action_click += onClickOk;

        base.Awake();
    }

    /// <summary>
    /// Each currency takes its own free tween from the pool and flies from its icon to the matching
    /// upper panel counter, calling that panel's tune method for the currency. The nickname dialog
    /// is requested immediately, while the close waits 0.4 s.
    /// </summary>
    private void onClickOk() {
        float anim_gold_crystal_close_time = 0.4f;

        TweenUIResources tween_ui_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        tween_ui_resources.setSetting(icon_gold, 0.5f, 0.1f, 0.3f, -2, -1, 0, false);
        tween_ui_resources.tweenGold(gold_count, Managers.upPanel().getGoldPos(), Managers.upPanel().tuneGold);

        StartCoroutine(TweenUI.tweenNumber(txt_gold, gold_count, 0, time_add, delay_add));

        TweenUIResources tween_ui_resources2 = TweenUIResourcesManagerUI.getFreeTweenResources();
        tween_ui_resources2.setSetting(icon_crystal, 0.5f, 0.1f, 0.3f, -2, -1, 0, false);
        tween_ui_resources2.tweenCrystal(crystal_count, Managers.upPanel().getCrystalPos(), Managers.upPanel().tuneCrystal);

        StartCoroutine(TweenUI.tweenNumber(txt_crystal, crystal_count, 0, time_add, delay_add));
        StartCoroutine(TweenUI.waitAndDo(anim_gold_crystal_close_time, closeDlg,0));
        if (MainModel.canChangeViewerNickName()) {
            Managers.dlgManager().addDlgEnterNickname();
        }
    }

    public void initDlgNewLevel(LevelBase level_base, short last_level, int gold_count, int crystal_count)
    {
        Dbg.logFormat("DlgNewLevel.initDlgNewLevel( level_base {0}  gold_count {1}  crystal_count {2} )", level_base.level, gold_count, crystal_count);
        this.gold_count = gold_count;
        this.crystal_count = crystal_count;

        level_info_ui.setLevel(level_base.level);
        level_info_ui.enableTween(true);

        StartCoroutine(TweenUI.tweenNumber(txt_gold, 0, gold_count, 0.25f, 0));
        StartCoroutine(TweenUI.tweenNumber(txt_crystal, 0, crystal_count, 0.25f, 0));

        particleUI.spawnParticle(ParticleUIIds.LEVEL_UP, sorting_layer_name);
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_NEW_LEVEL_TITLE);
        setSubtitle(DialogsS.DLG_NEW_LEVEL_DESC);
        btn_ok.setName(BaseS.OK);
        txt_bonus.text = DialogsS.DLG_NEW_LEVEL_BONUS;
    }

    void OnDisable() {
        particleUI.despawnParticle();
    }

    /// <summary>
    /// Looked up on first use and cached, so spawning and despawning reach the same component.
    /// </summary>
    ParticleUIBase particleUI {
        get{
            if (particle_ui == null) {
                particle_ui = transform.Find("ContentDlg/PosLevel/ParticleRoot").GetComponent<ParticleUIBase>();
            }
            return particle_ui;
        }
    }
}
