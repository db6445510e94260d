/*
 * Handles taps on a battle unit's model. Pressing highlights the unit and, after a delay, opens a
 * tooltip listing its buffs. Releasing while the pointer is still on the model tries to apply the
 * selected skill, or a plain attack, through BattleModel. is_collider is set on press and cleared
 * on exit, and that link between them decides whether a release counts as a tap on this unit. The
 * block flags and the buff-tooltip setting arrive through SkyViewEventManager events, subscribed
 * only while the component is enabled. init must run before any mouse event, because those events
 * dereference acb.
 */
using UnityEngine;
using System.Collections;

////////////////////////////////////////////////////////////
///  BATTLE UNIT BEHAVIOUR
////////////////////////////////////////////////////////////
public class BattleUnitBehaviour : MonoBehaviour
{
	/////////////////////////////////////////////////////////
	#region VARIABLES
	/////////////////////////////////////////////////////////

	AnimationControllerBase				acb;
	/// <summary>
	/// Set in OnMouseDown and cleared in OnMouseExit, so OnMouseUp treats the release as a tap on
	/// this unit only when the pointer never left the model in between.
	/// </summary>
	bool								is_collider;
	/// <summary>
	/// Handle of the pending delayBeforeHeroesTip run. It is stopped on reset, on release and
	/// before a new run starts, so at most one run is pending.
	/// </summary>
	Coroutine							coroutineBufParams;

	// Tap configs ----------
	const float							DELAY_BEFORE_TIP			= 0.500f;
	bool								is_blocked_tap;
	bool								is_blocked_unit;
	/// <summary>
	/// Toggled by the onShowBattleBufParams event. When false, a press still highlights the unit
	/// but starts no tooltip coroutine.
	/// </summary>
	bool								show_buf_params				= true;

	#endregion
	/////////////////////////////////////////////////////////
	#region UNITY METHODS
	/////////////////////////////////////////////////////////

	// INIT ===================================================
	public void init(AnimationControllerBase animation_controller_base)
	{
		acb = animation_controller_base;
	}

	// RESET ==================================================
	public void resetHero()
	{
		// Clears acb and stops any pending tooltip, so a reused object cannot later open a tooltip
		// for its old unit.
		acb = null;
		stopCoroutineBufParams();
	}

	#endregion
	////////////////////////////////////////////////////////////
	#region SETTINGS
	////////////////////////////////////////////////////////////

	// EVENTS =================================================
	public void OnMouseUp()
	{
		Dbg.log("BattleUnitBehaviour.OnMouseUp()", true);

		// События мышей -----
		Managers.heroesBattleController().onHeroUp();

		// Every release cancels the pending tooltip and removes the highlight before any check
		// runs, so both happen even when the tap is then rejected.
		stopCoroutineBufParams();
		acb.setOutlineMat(false);
		Managers.battlePanel().addTapForEnemy();

		// Считаем что тапнулась модель самого юнита -----
		if (!is_collider) { return; }

		// Either block flag rejects the tap with an error sound. is_blocked_unit is raised through
		// SkyViewEventManager after an accepted attack, which reaches every enabled unit that is
		// subscribed.
		if (is_blocked_tap || is_blocked_unit)
		{
			Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
			return;
		}

		// Пытаемся атаковать выбранного юнита -----
		if (canAttack())
		{
			// selectedSkill may be null, and heroCanHit treats null as a plain attack.
			BattleSkillBase bsb = Managers.battlePanel().skills.selectedSkill;
			bool can_select_hero = heroCanHit(bsb);
			if (can_select_hero)
			{
				// BattleModel.onHeroDown decides whether the action is accepted. Only then are
				// unit taps blocked, the click broadcast and the skill selection cleared.
				bool can_attack = BattleModel.onHeroDown(acb.curBattleUnit, bsb);
				if (can_attack)
				{
					SkyViewEventManager.setBlockTapUnit(true);
					SkyViewEventManager.onClickForBattleUnit();
					Managers.battlePanel().skills.skipSelectedSkill();
				}
				else
				{
					Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
					return;
				}
			}
			else
			{
				return;
			}
		}
	}

	// Юнита можно атаковать -----
	bool canAttack()
	{
		// Если показано тултип -----
		if (Managers.battlePanel().tooltipHeroBufParams != null) { return false; }

		// Если нам нужно выбрать цель для умения -----
		if (!Managers.battlePanel().skills.isSkillsShowed) { return false; }

		// Если юнит уже атакует -----
		if (Managers.heroesBattleController().isAttackNow) { return false; }

		// Reached only when no buff tooltip is open, the skill panel is showing and no attack is
		// in progress. If any of these fails, OnMouseUp ignores the tap silently.
		return true;
	}
		
	// HERO EVENTS ============================================
	public void OnMouseDown()
	{
		// A blocked tap stops here, so there is no highlight or tooltip, and is_collider stays
		// false, which makes OnMouseUp return early. Only is_blocked_tap is checked on press.
		if (is_blocked_tap) { return; }

		Managers.heroesBattleController().onHeroDown(acb.curBattleUnit);

		showBufParams();
		acb.setOutlineMat(true);

		is_collider = true;
	}

	// HERO BUF PARAMS EVENTS ==================================
	public void OnMouseEnter()
	{
		// If MyInput reports an earlier press, entry counts only when the last touch is still
		// marked as a touch on down. Otherwise canMouseEnter must allow it, and the touch is then
		// marked that way.
		if (MyInput.wasDown())
		{
			if (!MyInput.isLastTouchIsTouchOnDown()) { return; }
		}
		else
		{
			if (!MyInput.canMouseEnter()) { return; }
			MyInput.setLastTouchAsTouchOnDown();
		}
		// While a buff tooltip is open, sliding onto another unit adds that unit's buff tooltip as
		// well.
		if (Managers.battlePanel().tooltipHeroBufParams != null)
		{
			Managers.tipManager().AddTooltipHeroBuf(acb.curBattleUnit);
		}

	}
	public void OnMouseExit()
	{
		// Leaving the model removes the highlight and makes a later release miss, but a pending
		// tooltip coroutine keeps running.
		acb.setOutlineMat(false);
		is_collider = false;
	}

	// Модель можно атаковать ------
	bool heroCanHit(BattleSkillBase bsb)
	{
		BattleUnit attacker = CurState.cur_battle_processor.curUnit;
		BattleUnit target = acb.curBattleUnit;
		// A shared team index marks an ally. This matters only for the healing check and for
		// skipping plain-attack warnings.
		bool is_friend_target = attacker.teamIdx == target.teamIdx;
		bool can_select = true;

		// Если указатель на умение есть --
		if (bsb != null)
		{
			// The three skill checks are exclusive: the first that matches shows its message and
			// rejects the tap. For example, a heal on an ally with noIncHealth is rejected only
			// after both immunity checks pass.
			if (target.hasTotalMagicImmunity && bsb.canBeUsedOnImmune == false)
			{
				showTooltip(DialogsS.PANEL_BATTLE_MESSAGE_TYPE5);
				can_select = false;
			}
			else if (bsb.makeOnlyPhysicDamage && target.canReceivePhysicDamage == false)
			{
				showTooltip(DialogsS.PANEL_BATTLE_MESSAGE_TYPE6);
				can_select = false;
			}
			else if (bsb.isRestoringHealthOnTarget && target.noIncHealth && is_friend_target)
			{
				showTooltip(DialogsS.PANEL_BATTLE_MESSAGE_TYPE8);
				can_select = false;
			}
		}

		// Иначе производим обычную атаку
		else
		{
			// Если мы нападаем на противника
			if (!is_friend_target)
			{
				// Если противник иммунен к физическому урону -- показываем предупреждающее сообщение
				if (!target.canReceivePhysicDamage)
				{
					// For a plain attack on an enemy, immunity only shows a warning. can_select
					// stays true, so the attack still goes to BattleModel.
					showTooltip(DialogsS.PANEL_BATTLE_MESSAGE_TYPE7);
					can_select = true;
				}

				// Если мы иммунены к физическому удару -- нам показывают предупреждающее сообщение
				else if (!attacker.canMakePhysicDamage)
				{
					showTooltip(DialogsS.PANEL_BATTLE_MESSAGE_TYPE3);
					can_select = true;
				}

				// В противном слувае просто атакуем юнита
			}
		}
		return can_select;
	}

	// Показать tooltip ---------
	void showTooltip(string desc)
	{
		Managers.tipManager().AddTooltipMessage(desc);
	}

	#endregion
	////////////////////////////////////////////////////////////
	#region BUFF PARAMS
	////////////////////////////////////////////////////////////

	// Показываем баффы юнита и их свойства -----
	void showBufParams()
	{
		// Skipped when MyInput.wasDown() is true. Otherwise input is reset and the touch is marked
		// as a touch on down before the timer starts.
		if (MyInput.wasDown()) { return; }

		stopCoroutineBufParams();
		MyInput.resetTouch();
		MyInput.setLastTouchAsTouchOnDown();

		if (show_buf_params)
		{
			coroutineBufParams = this.StartCoroutine(delayBeforeHeroesTip());
		}
	}

	// Задержка перед показом информации о юните -----
	IEnumerator delayBeforeHeroesTip()
	{
		yield return new WaitForSeconds(DELAY_BEFORE_TIP);
		// The tooltip opens only if no other tip is open. Storing it on battlePanel is what makes
		// canAttack refuse and lets OnMouseEnter add other units. If another tip is open, only the
		// touch is reset.
		if (!Managers.tipManager().AnyTipOpened)
		{
			Managers.battlePanel().tooltipHeroBufParams =
				Managers.tipManager().AddTooltipHeroBuf(acb.curBattleUnit);
			Managers.battlePanel().resetTapForEnemy();
		}
		else
		{
			MyInput.resetTouch();
		}
	}

	// Остановка корутины баффов -----
	public void stopCoroutineBufParams()
	{
		this.myStopCoroutine(ref coroutineBufParams);
	}
	#endregion
	/////////////////////////////////////////////////////////
	#region ENABLE / DISABLE
	/////////////////////////////////////////////////////////
	void OnEnable()
	{
		// Handlers are attached only while the component is enabled and removed in OnDisable, so a
		// disabled unit misses setting and block changes made meanwhile.
		SkyViewEventManager.onShowBattleBufParams 	+= this.onShowBattleBufParams;
		SkyViewEventManager.setBlockTapCamera 		+= this.setBlockTap;
		SkyViewEventManager.setBlockTapUnit 		+= this.setBlockTapUnit;
	}
	void OnDisable()
	{
		SkyViewEventManager.onShowBattleBufParams 	-= this.onShowBattleBufParams;
		SkyViewEventManager.setBlockTapCamera 		-= this.setBlockTap;
		SkyViewEventManager.setBlockTapUnit 		-= this.setBlockTapUnit;
	}

	// Событие от кнопки настроек -----
	void onShowBattleBufParams(bool show)
	{
		show_buf_params = show;
	}

	// Блокировка тапов -----
	public void setBlockTap(bool blocked = false)
	{
		is_blocked_tap = blocked;
	}

	// Блокировка тапов по юнитам -----
	void setBlockTapUnit(bool blocked = false)
	{
		is_blocked_unit = blocked;
	}

	#endregion
	/////////////////////////////////////////////////////////
}
