/*
 * Drives one rune slot of the character edit panel. Awake caches the child rune view, sign icon,
 * background sprite and button, and hooks the button click; init must run before the rest is used.
 * init shows the rune in colour when the unit's runeset slot is already filled, and otherwise in
 * grayscale while it works out can_insert_rune, which sets both the sign icon and the blue
 * background. A click opens the rune dialog. tweenResources hides the slot's icon and flies a copy
 * of the rune to a target point.
 */
using UnityEngine;

public class RuneTouchUI : MonoBehaviour
{
	RuneItemUI rune_item_ui;
	SignIconUI sign_icon;
    tk2dSlicedSprite spr_fon;

	UnitHero unit;
	RuneItem rune_item;
	RuneItemId rune_item_id;
	byte runeset_idx;
    ParticleUIBase particle_ui;
	bool can_insert_rune;

	void Awake()
	{
		rune_item_ui = GetComponentInChildren<RuneItemUI>(true);
		sign_icon = GetComponentInChildren<SignIconUI>(true);

        spr_fon = transform.Find("FonSlot").GetComponent<tk2dSlicedSprite>();

		tk2dUIItem button = GetComponentInChildren<tk2dUIItem>(true);
		button.OnClick += onClickRune;
	}

	/// <summary>
	/// runeset_idx picks the unit's runeset slot that UnitsModel checks for an inserted rune and
	/// that the rune dialog receives on click.
	/// </summary>
	public void init(UnitHero unit, RuneItemId rune_item_id, byte runeset_idx)
	{
		this.unit = unit;
		this.rune_item_id = rune_item_id;
		this.runeset_idx = runeset_idx;

		rune_item = GlobalCache.getRuneItem(rune_item_id);

        // Cleared first so that a slot whose rune is already inserted always reports false through
        // isCanInsertRune.
        can_insert_rune = false;


		rune_item_ui.gameObject.SetActive(true);

		rune_item_ui.initRuneItem(rune_item);

		if (UnitsModel.isRuneInserted(unit, this.runeset_idx))
		{
			rune_item_ui.setRuneGrayscale(false);
			sign_icon.initSignIcon(false);
            drawBlueFrame(false);
		}
		else
		{
			rune_item_ui.setRuneGrayscale(true);

           
            bool has_unit_level = UnitsModel.isEnoughUnitLevelForRune(unit.getLevel, rune_item_id);
            // First check: the viewer owns at least one of this rune and the hero's level is high
            // enough for it.
            can_insert_rune = (GlobalCache.p_viewer.hasRunes(rune_item_id, 1)  && has_unit_level);
            if (!can_insert_rune)
            {
                // Fallback when the rune is not owned: a count that can be collected also
                // qualifies, still only when the level is high enough. A fresh empty dictionary is
                // passed on each call.
                can_insert_rune = RuneModel.hasRuneCntOrCanBeCollectedCnt(new System.Collections.Generic.Dictionary<RuneItemId, int>(), rune_item_id, 1, GlobalCache.p_viewer) && has_unit_level;
            }

            sign_icon.initSignIcon(can_insert_rune);
            drawBlueFrame(can_insert_rune);
		}
    }

    private void drawBlueFrame(bool is_blue_frame)
    {
        Managers.spriteHelper().setSpriteRuneLit(spr_fon, is_blue_frame ? "fon_slot_2" : "fon_slot");
    }

    public bool isCanInsertRune
    {
        get
        {
            return can_insert_rune;
        }
    }

	public RuneItemId runeItemId
	{
		get
		{
			return rune_item_id;
		}
	}

    public void setEnableRune()
    {
        rune_item_ui.setEnableRune();
        // The lightning particle goes on the "SceneLayer" sorting layer with the value 2.0.
        particleUI.spawnParticle(ParticleUIIds.RUNE_LIGHTNING, "SceneLayer", 2.0f);
    }

    private void onClickRune()
	{
		// Clicks are ignored while any tip is open.
		if (Managers.tipManager().AnyTipOpened) return;

        Managers.dlgManager().addDlgRuneItem(rune_item, runeset_idx, unit);
    }

    void OnDisable()
    {
        // Despawning on disable stops a lightning effect started by setEnableRune from staying
        // after the slot is hidden.
        particleUI.despawnParticle();
    }

    public float tweenResources(Vector3 to_pos)
    {
        float max_delay = 0.0f;

        TweenUIResources tween = TweenUIResourcesManagerUI.getFreeTweenResources();
        // The real icon is hidden while the tween's copy is in flight.
        rune_item_ui.gameObject.SetActive(false);
        tween.setSetting(rune_item_ui.gameObject, 0.5f, 0.0f, 0.1f, -2.0f, 0.75f, 0);
         
        // The value tweenRune returns is passed on, so the caller can wait that long.
        max_delay = tween.tweenRune(1, rune_item, to_pos);

        return max_delay;
    }


    /// <summary>
    /// Looked up from the "ParticleRoot" child on first use and cached after that.
    /// </summary>
    ParticleUIBase particleUI{
        get{
            if(particle_ui==null){
                particle_ui = transform.Find("ParticleRoot").GetComponent<ParticleUIBase>();
            }
            return particle_ui;
        }
    }

}
