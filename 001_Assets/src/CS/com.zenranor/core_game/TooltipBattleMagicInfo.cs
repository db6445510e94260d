/*
 * Battle magic tooltip that adds a second background strip, CooldownInfo, holding a spawned mana,
 * curse or cooldown item and a description line. Each init spawns the item into the strip and runs
 * the base dynamic init, which follows the press. It then scales the description's wrap width with
 * the strip width. Each time the base moves the tooltip, the strip copies the base width, y
 * position and horizontal flip, takes the opposite vertical flip, and moves the item to match. The
 * item is despawned on disable.
 */
using UnityEngine;

public class TooltipBattleMagicInfo : TooltipDynamicInfoUI
{
	/// <summary>
	/// Item offset inside the strip. Its y sign follows the strip's FlipY in setScreenPosition.
	/// </summary>
	[SerializeField] private static readonly Vector2 spawn_native_pos = new Vector2(40f, 28f);

	private tk2dTextMesh tm_descr;
	private tk2dSlicedSprite ss_fon;
	private GameObject go_spawn;
	/// <summary>
	/// Native strip width and wrap width are read in Awake, so later wrap widths scale in
	/// proportion to them.
	/// </summary>
	private float fon_native_dimension_x;
	private int descr_native_word_wrap;

	protected sealed override void Awake()
	{
		base.Awake();

		tm_descr = transform.Find("CooldownInfo/TextDescr").GetComponent<tk2dTextMesh>();
		ss_fon = transform.Find("CooldownInfo").GetComponent<tk2dSlicedSprite>();
		fon_native_dimension_x = ss_fon.dimensions.x;
		descr_native_word_wrap = tm_descr.wordWrapWidth;
	}

	public void init(int value, bool is_mana, string message, tk2dUIItem uiitem)
	{
		// The item must be spawned before the base init, because setScreenPosition, which that
		// init triggers, moves go_spawn. Both branches set up the item through ManaSkillItemUI.
		if (is_mana)
		{
			go_spawn = this.mySpawnItem(ItemsUIIds.MANASKILL_ITEM, ss_fon.transform, ss_fon.SortingLayer);
			go_spawn.GetComponent<ManaSkillItemUI>().init(value);
		}
		else
		{
			go_spawn = this.mySpawnItem(ItemsUIIds.CURSESKILL_ITEM, ss_fon.transform, ss_fon.SortingLayer);
			go_spawn.GetComponent<ManaSkillItemUI>().init(value);
		}

		// is_another is false, so releasing the item closes the main tip.
		init(message, uiitem, false);
		setTouchPosition(uiitem.Touch.position);
		// Example: strip width 300, native width 200, native wrap 150 gives a wrap of (300 / 200)
		// * 150 = 225.
		tm_descr.wordWrapWidth = (int)((ss_fon.dimensions.x / fon_native_dimension_x) * descr_native_word_wrap);
		if (is_mana)
		{
			tm_descr.scaledTextWith2Colors(DialogsS.DLG_TOOLTIP_BATTLE_MAGIC_NO_MANA, TextGradient.YELLOW, value);
		}
		else
		{
			tm_descr.scaledTextWith2Colors(DialogsS.DLG_TOOLTIP_BATTLE_NOT_USE_MAGIC, TextGradient.YELLOW, value, CommonUIFuncs.movesCountTxt(value));
		}
	}

	public void init(byte cur_value, byte max_value, string message, tk2dUIItem uiitem)
	{
		go_spawn = this.mySpawnItem(ItemsUIIds.COOLDOWN_ITEM, ss_fon.transform, ss_fon.SortingLayer);
		go_spawn.GetComponent<CoolDownItemUI>().init(cur_value, max_value);

		init(message, uiitem, false);
		setTouchPosition(uiitem.Touch.position);
		tm_descr.wordWrapWidth = (int)((ss_fon.dimensions.x / fon_native_dimension_x) * descr_native_word_wrap);
		tm_descr.scaledTextWith2Colors(DialogsS.DLG_TOOLTIP_BATTLE_MAGIC_COOLDOWN, TextGradient.YELLOW, cur_value, CommonUIFuncs.movesCountTxt(cur_value));
	}

	protected sealed override void setScreenPosition(Vector2 screen_pos, float finger_offset_up_y, float finger_offset_down_y, float finger_offset_x)
	{
		base.setScreenPosition(screen_pos, finger_offset_up_y, finger_offset_down_y, finger_offset_x);
		
		// Only the strip's width follows the base; its own height is kept.
		ss_fon.dimensions = new Vector2(ss_base.dimensions.x, ss_fon.dimensions.y);
		float ypos = ss_base.transform.position.y;
		ss_fon.transform.position = new Vector2(ss_fon.transform.position.x, ypos);
		ss_fon.FlipX = ss_base.FlipX;
		ss_fon.FlipY = !ss_base.FlipY;
		// The item's y offset is negated when the strip is flipped vertically: 28 becomes -28.
		go_spawn.transform.localPosition = new Vector2(spawn_native_pos.x, (ss_fon.FlipY ? -1 : 1) * spawn_native_pos.y);
	}

	protected sealed override void setTextPosition(bool tooltip_left, bool tooltip_up)
	{
		base.setTextPosition(tooltip_left, tooltip_up);

		var boxcoll_half_size = ss_fon.dimensions / 2f;
		// Text sits 30 units past the strip's half width and 4 past its half height. For a 300 x
		// 60 strip shown left and up, this gives (-180, 34).
		float x = (boxcoll_half_size.x + 30f) * (tooltip_left ? -1 : 1);
		float y = (boxcoll_half_size.y + 4f) * (!tooltip_up ? -1 : 1);
		tm_descr.transform.localPosition = new Vector2(x, y);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		this.myDespawnItem(go_spawn);
	}

	protected override float borderDownY
	{
		// Borders move by half the strip's height in a direction set by the base's FlipY, so
		// clamping leaves room for the strip. For example, strip height 40 with FlipY false gives
		// a down border of 5 + 20 = 25 and an up border of 60 - 20 = 40.
		get { return base.borderDownY + (ss_base.FlipY ? -0.5f : 0.5f) * ss_fon.dimensions.y; }
	}

	protected override float borderUpY
	{
		get { return base.borderUpY  + (ss_base.FlipY ? 0.5f : -0.5f) * ss_fon.dimensions.y; }
	}
}
