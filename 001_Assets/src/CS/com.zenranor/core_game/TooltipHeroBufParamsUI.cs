/*
 * Battle tooltip listing a unit's orb effect and active effects beside that unit's slot. The first
 * init after each close sets up the unit order panel. Init then fills the text, sizes and places
 * the box, outlines the hero and tunes its avatar in the order panel. Update closes the tip as
 * soon as input is released. closeTip removes the outlines, resets the order and clears is_init,
 * so the next opening repeats the setup.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class TooltipHeroBufParamsUI : TooltipBase
{
	#region positions
	/// <summary>
	/// Fixed anchor offsets per slot: viewer-side slots have negative x and opposing slots have
	/// positive x.
	/// </summary>
	private static Vector3 vector0 = new Vector3(-105f, -195f, 0f);
	private static Vector3 vector1 = new Vector3(-175f, -90f, 0f);
	private static Vector3 vector2 = new Vector3(-35f, 45f, 0f);
	private static Vector3 vector3 = new Vector3(-360f, -140f, 0f);
	private static Vector3 vector4 = new Vector3(-350f, 25f, 0f);

	private static Vector3 vector5 = new Vector3(80f, -240f, 0f);
	private static Vector3 vector6 = new Vector3(175f, -185f, 0f);
	private static Vector3 vector7 = new Vector3(215f, -20f, 0f);
	private static Vector3 vector8 = new Vector3(295f, -250f, 0f);
	private static Vector3 vector9 = new Vector3(385f, -90f, 0f);

	#endregion
	
	private BattleUnit cur_unit;
	/// <summary>
	/// Placeholders that Awake replaces with the real half screen size; the top limit is set 80
	/// units below that size.
	/// </summary>
	private Vector2 half_screen_size = new Vector2(480f, 320f);
	private tk2dSlicedSprite spr_base;
	private InsideAnchor inside_anchor;
	private tk2dTextMesh text_mesh;
	private float half_screen_up = 320f;
	private Vector2 tip_size_min = new Vector2(94f, 32f);
	private Vector2 tip_size = new Vector2(94f, 32f);
	private bool is_init;

	private void Awake()
	{
		spr_base = GetComponent<tk2dSlicedSprite>();
		inside_anchor = GetComponent<InsideAnchor>();
		text_mesh = GetComponentInChildren<tk2dTextMesh>();
		half_screen_size = CommonFuncsView.halfScreenSize;
		half_screen_up = half_screen_size.y - 80f;
	}

	public void init(BattleUnit unit)
	{
		cur_unit = unit;

		// Runs once per opening, even when unit is null.
		if (!is_init)
		{
			is_init = true;
			Managers.battlePanel().order.setUnitsOrder();
		}
		
		if (cur_unit != null)
		{
			addTextEffect(EffectController.getOrbEffect(cur_unit), EffectController.getAllEffects(cur_unit));
			rePosition(cur_unit.basic_data.posInBrigade, cur_unit.teamIdx);
			Managers.heroesBattleController().setOutlineHero(cur_unit, true);
			Managers.battlePanel().order.tuneAva(cur_unit);
		}
	}

	/// <summary>
	/// Repeats init with the stored unit; the order setup is skipped because is_init is still true.
	/// </summary>
	public void updateTooltip()
	{
		init(cur_unit);
	}
	
	private void Update()
	{
		// While input is held the tip stays; on the first frame without it, the panel's reference
		// is cleared and the tip closes.
		if (MyInput.isDown())
		{
			return;
		}

		Managers.battlePanel().tooltipHeroBufParams = null;
		Managers.tipManager().closeTip();
	}

	private void addTextEffect(string orb_effect, List<string> unit_params)
	{
		int params_cnt = unit_params.Count;
		// With no effects and no orb, only the "none" text is shown. Otherwise the orb line,
		// wrapped in ^3 and ^0 markup, comes first, then one line per effect. For example, orb X
		// with A and B gives "^3X^0\nA\nB\n".
		if (params_cnt == 0 && orb_effect == null)
		{
			text_mesh.text = UtilsS.EFFECT_NO;
			return;
		}
		if (orb_effect != null)
		{
			text_mesh.text = string.Format("^3{0}^0\n", orb_effect);
		}
		else
		{
			text_mesh.text = string.Empty;
		}
		StringBuilder _effect = new StringBuilder();
		for (int i = 0; i < params_cnt; i++)
		{
			_effect.Append(string.Format("{0}\n", unit_params[i]));
		}
		
		text_mesh.text += _effect.ToString();
	}

	private void rePosition(UnitPos pos, TeamIdx team_idx)
	{	
		Vector3 comp_pos = getPositionFromUnitPos(pos, team_idx);
		Bounds mesh_bounds = text_mesh.GetEstimatedMeshBoundsForString(text_mesh.text);

		tip_size = tip_size_min;

		// The box grows only when the text is wider than the minimum: width + 20, height - 18.
		// Bounds of 150 x 70 give 170 x 52; narrower text keeps 94 x 32.
		if (mesh_bounds.size.x > tip_size_min.x)
		{
			tip_size = new Vector2(mesh_bounds.size.x + 20f, mesh_bounds.size.y - 18f);
		}
		
		spr_base.dimensions = tip_size;
		// Moves the anchor down by the box height.
		comp_pos.y -= tip_size.y;
		
		// Any y whose magnitude is over the limit becomes -half_screen_up. With half screen height
		// 320, slot 0 at -195 with height 52 reaches -247 and is set to -240.
		if (Mathf.Abs(comp_pos.y) > half_screen_up)
		{
			comp_pos.y = -half_screen_up;
		}
		// Keeps the right edge on screen. Slot 9 at x 385 with width 170 reaches 555, over 480, so
		// x becomes 310.
		if ((comp_pos.x + tip_size.x) > half_screen_size.x)
		{
			comp_pos.x = half_screen_size.x - tip_size.x;
		}
		
		inside_anchor.xyz_offset = comp_pos;
		inside_anchor.forceUpdateAnchors();
	}

	private static Vector3 getPositionFromUnitPos(UnitPos unit_pos, TeamIdx team_idx)
	{
		if (BattleModel.isInViewerTeam(team_idx))
		{
			switch (unit_pos)
			{
			case UnitPos.POS_N1:
				return vector0;
			case UnitPos.POS_N2:
				return vector1;
			case UnitPos.POS_N3:
				return vector2;
			case UnitPos.POS_F1:
				return vector3;
			case UnitPos.POS_F2:
				return vector4;
			}
		}
		else
		{
			switch (unit_pos)
			{
			case UnitPos.POS_N1:
				return vector5;
			case UnitPos.POS_N2:
				return vector6;
			case UnitPos.POS_N3:
				return vector7;
			case UnitPos.POS_F1:
				return vector8;
			case UnitPos.POS_F2:
				return vector9;
			}
		}

		// Slots not listed get a zero offset.
		return Vector3.zero;
	}

	public override void closeTip()
	{
		// Despawns, resets touch, clears hero outlines and order state, then clears is_init so the
		// next init sets the order up again.
		base.closeTip();
		MyInput.resetTouch();
		Managers.heroesBattleController().setOutlineHeroes(false);
		Managers.battlePanel().order.setAllUnitsReset(false);
		is_init = false;
	}
}
