/*
 * Runs one brigade slot that holds a UnitHero. It loads the hero's 3D model, drives the slot's
 * indicators (highlights, shadow, no-energy and can-be-improved) and handles dragging a hero onto
 * another slot or the reserve. A press goes to OnMouseDown and then setWasDown. LateUpdate waits
 * until the pointer moves far enough, then calls setWasDrag and moves the model every frame.
 * Trigger callbacks choose replacing_obj, and release leads to afterMove, which asks
 * UnitsModel.moveUnit and on success swaps the two components through replace(). The static
 * drag_object, dragged avatar and controller references are shared by all instances, so only one
 * drag is tracked at a time.
 */
using System;
using UnityEngine;

public class HeroBrigade : MonoBehaviour {

	/// <summary>
	/// Slot this component currently sits in; posIsMelee treats only POS_N1..POS_N3 as melee.
	/// swapPositions exchanges it with the drop target on a successful move.
	/// </summary>
	public UnitPos	   pos_in_brigade = UnitPos.POS_RESERVE;

	/// <summary>
	/// Loaded model instance: null until the loader calls onCharacter, and handed back to the
	/// loader in destroyCharacter.
	/// </summary>
	private GameObject cur_hero;
	private BrigadeAnimController bac;

	private UnitHero   unit;
	/// <summary>
	/// swapLinks exchanges these indicator references, and the two trigger colliders, with the drop
	/// target's.
	/// </summary>
	public GameObject  high_light;
	public GameObject  high_light_bright;
	public GameObject  rapid_high_light;
	public GameObject  cross_light;
	public GameObject  shadow;
	public GameObject  no_energy;
	public GameObject  can_be_improved_above;

	public GameObject  root_obj;
	public GameObject  head_collider;
	public CapsuleCollider trigger_collider;
	public CapsuleCollider trigger_collider_extended;

	/// <summary>
	/// Static, so every slot shares one scroll panel, one pressed instance (drag_object, set in
	/// setWasDown) and one UI avatar. The avatar is created once and only hidden between drags.
	/// </summary>
	private static BrigadePanelScrollRectUI brigade_panel_scroll_rect;
	/// <summary>
	/// Target slot under the dragged hero, picked by OnTriggerEnter or checkHeroAboveZapas and
	/// cleared at the end of afterMove.
	/// </summary>
	private HeroBrigade replacing_obj;
	private static HeroBrigade drag_object;
	private static GameObject dragged_ava = null;
	private static CharAvaUI  dragged_char_ava = null;

	private BrigadeSignIconUI sign_icon = null;

	private bool no_energy_flag = false;
	private bool can_be_improved_flag = false;

	private Coroutine cur_tween_coroutine;
	
	/// <summary>
	/// Counts trigger enters into the current target since it was chosen, so that leaving one of
	/// its two colliders while still inside the other does not drop it. Example: enter both gives
	/// 2, and exit one gives 1, so the target is kept.
	/// </summary>
	private int trigger_cnt;

	/// <summary>
	/// mouse_pos is the pointer at press, used for the drag threshold. down_pos is the grab offset
	/// added to every ray hit. point is the last hit on move_plane.
	/// </summary>
	private Vector3 mouse_pos = Vector3.zero;
	private Vector3 down_pos  = Vector3.zero;
	private Vector3 point = Vector3.zero;

	private Plane 	move_plane;
	private float 	plane_pos_y;
	private float   ray_hit_distance;
	private Ray 	camera_ray;

	/// <summary>
	/// Multiplier applied to the ray hit's x while dragging, computed in setWasDown; it is 1 for
	/// reserve slots.
	/// </summary>
	private float	kx;

	/// <summary>
	/// Pressed and resting model scales: 1.7 × 1.12 = 1.904 and 1.5 × 1.12 = 1.68 per axis.
	/// </summary>
	private Vector3	down_scale = new Vector3(1.7f, 1.7f, 1.7f) * scale_factor_0;
	private Vector3	up_scale   = new Vector3(1.5f, 1.5f, 1.5f) * scale_factor_0;
	private const float scale_factor_0 = 1.12f;
	private const float scale_factor_1 = 0.9f; 
	// 0.9 = 576 / 640 где координаты сцены = [-6,4 ; 6,4][-4 ; 4]

	private float min_x = -3.8f;
	/// <summary>
	/// Clamp bounds for update3DHeroPosition: x has only a lower bound, while y and z are clamped
	/// at both ends.
	/// </summary>
	private float min_y =  0.36f;
	private float max_y =  0.9f;
	private float min_z = -5.1f;
	private float max_z =  5.7f;

	/// <summary>
	/// was_drag separates a tap from a drag in afterMove. was_this_hero_down holds between press
	/// and release. The blocked flags come from setBlockDragClick.
	/// </summary>
	private bool  was_drag = false;
	private bool  was_this_hero_down  = false;
	private bool  blocked_drag = false;
	private bool  blocked_click = false;
	private static BrigadeController brigade_controller = null;

	/// <summary>
	/// Both read the static drag_object, so a press must already have set it.
	/// </summary>
	public static bool isReplacingObjChosen() {
		return drag_object.replacing_obj != null;
	}

	public static bool hasDragUnitOwner() {
		return drag_object.unit.hasOwner;
	}

#region common_funcs---------------------------------------------------------------------------------------
	public void Start() {
		initVars();
	}

	/// <summary>
	/// Caches the shared controllers into statics; every instance's Start writes the same managers.
	/// </summary>
	private void initVars() {
		brigade_controller      = Managers.brigadeController();
		brigade_panel_scroll_rect = Managers.BrigadePanelScroll();
	}

	/// <summary>проиницилизировать героя, нет в бригаде - не задавать параметр unit_</summary>
	public void init(UnitHero unit_ = null) {
		// Same unit and its model already loaded: only refresh the indicators. Otherwise the old
		// model is released and a new one is requested.
		if (unit == unit_ && cur_hero != null) {
			checkForEnergy();
			checkForImprove();
			return;
		}
		destroyCharacter();
		highLight(false);
		highLightBright(false);
		unit = unit_;
		checkForEnergy();
		checkForImprove();
		if (unit == null) {
			setActiveShadow(false);
		} else {
			setSignSize(unit.isMelee);
			// Loads asynchronously; onCharacter stores the model and attaches its brigade
			// animation behaviour.
			Managers.loaderManager().setHero(unit.barrackItemId, root_obj.transform, onCharacter);
			setActiveShadow(true);
		}
		// Each handler unsubscribes itself: the skill-points one after its first call, the scene
		// one when the brigade view is left.
		SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
		SkyViewEventManager.viewSceneSet      += onViewSceneSet;
	}

	public bool hasUnitHero(BarrackItemId barrack_item_id) {
		bool ret_value = false;
		if (unit != null) {
			ret_value = unit.barrackItemId == barrack_item_id;
		}
		return ret_value;
	}

	public void setActiveShadow(bool enable) {
		shadow.SetActive(enable);
	}

	public void setActiveSignIcon(bool enable) {
		if (sign_icon == null) {
			findSignIcon();
		}
		sign_icon.initSignIcon(enable);
	}

	public void setSignSize(bool isMelee) {
		if (sign_icon == null) {
			findSignIcon();
		}
		sign_icon.setSignSize(isMelee);
	}

	private void findSignIcon() {
		sign_icon = can_be_improved_above.GetComponentInChildren<BrigadeSignIconUI>();
	}

	/// <summary>
	/// Loader callback: reads unit at callback time to pick the animation behaviour, and turns that
	/// behaviour's collider off.
	/// </summary>
	private void onCharacter(GameObject go) {
		cur_hero = go;
		LayersManager.changeLayer(go, "Default");
		bac = AnimControllerFactory.addBrigadeBehaviour(go, unit.barrackItemId);
		bac.setColliderState(false);
	}

	private void onViewSceneSet(SceneLocationId prev_loc, SceneLocationId new_loc) {
		// Fires only on leaving LOC_BRIGADE for another location, not on re-entering it.
		if (prev_loc == SceneLocationId.LOC_BRIGADE && new_loc != prev_loc) {
			destroyCharacter();
			// освободится в методе
			SkyViewEventManager.viewSceneSet -= onViewSceneSet;
		}
	}

	private void onChangeSkillPointsFromZero() {
		SkyViewEventManager.onChangeSkillPointsFromZero -= onChangeSkillPointsFromZero;
		checkForImprove();
	}
#endregion //-------------------------------------------------------------------------------------

	/// <summary>
	/// Reserve slots keep no unit after a move or reset; the unit is cleared and its model
	/// released.
	/// </summary>
	public void destroyIfReserve() {
		if (posIsReserve) {
			unit = null;
			destroyCharacter();
		} 
	}

	public Transform getUnitTransform() {
		if (bac == null) {
			return null;
		}
		return bac.getParticleRootTarget;
	}

	private void destroyCharacter() {
		// No-op when no model is loaded, so it can be called repeatedly.
		if (cur_hero == null) {
			return;
		}
		Destroy(bac);
		bac = null;
		Managers.loaderManager().resetHero(cur_hero);
		cur_hero = null;
	}

	public void checkForEnergy() {
		// Reserve slots show no energy indicator, so they skip the check entirely.
		if (pos_in_brigade == UnitPos.POS_RESERVE) {
			return;
		}
		bool prev_value = no_energy_flag;
		if (unit == null) { // освобождено
			no_energy_flag = false;
		} else {
			no_energy_flag = !unit.hasEnergyForMissionBattle;
		}
		noEnergy(no_energy_flag);
		// Raises the event only on a change from no energy to enough energy; false → false or true
		// → true raise nothing.
		if (prev_value && !no_energy_flag) {
			SkyViewEventManager.onEnouphUnitEnergyForBattle();
		}
	}

	private void checkForImprove() {
		if (unit == null) {
			can_be_improved_flag = false;
		} else {
			can_be_improved_flag = UnitsModel.canUnitBeImprovedByRunesOrSoulsOrSkills(unit);
		}

		// With a null unit the flag is false, so && never reads unit.hasOwner. Unowned units never
		// show the improve icon.
		canBeImprovedAbove(can_be_improved_flag && unit.hasOwner);
	}

#region drag_anim-------------------------------------------------------------------------

	private void createDraggedAva() {
		if (unit == null) return;
		// The shared avatar is built once, parented beside the scroll panel and drawn on
		// SceneLayer at order 25; each drag re-inits it for this unit.
		if (dragged_ava == null) {
#region LINK
			dragged_ava = brigade_controller.createCharAvaFromHeroBrigade();
			dragged_ava.transform.SetParent(brigade_panel_scroll_rect.transform.parent, false);
			dragged_char_ava = dragged_ava.GetComponentInChildren<CharAvaUI>();
			LayersManager.changeSortingLayer(dragged_ava, "SceneLayer");
			LayersManager.setSortingOrder(dragged_ava, 25);
		}
		dragged_char_ava.init(unit, true);
		dragged_char_ava.updatePosition();
#endregion
	}

	private void destroyDraggedAva() {
		if (dragged_ava != null) {
			dragged_ava.SetActive(false);
		}
	}

	public void crossLight(bool b) {
		cross_light.SetActive(b);
	}

	public void enableTriggerCollider(bool b) {
		trigger_collider.enabled = b;
		trigger_collider_extended.enabled = b;
	}

	public void highLight(bool b) {
		high_light.SetActive(b);
	}

	public void highLightBright(bool b) {
		high_light_bright.SetActive(b);
	}

	public void rapidHighLight(bool b) {
		rapid_high_light.SetActive(b);
	}

	private void noEnergy(bool b) {
		no_energy.SetActive(b);
	}


	private void canBeImprovedAbove(bool b) {
		can_be_improved_above.SetActive(b);
		// The sign icon appears 0.1 s later and only on active brigade (non-reserve) slots, since
		// a coroutine needs an active object.
		if (b && pos_in_brigade != UnitPos.POS_RESERVE && gameObject.activeInHierarchy) {
			StartCoroutine(TweenUI.waitAndDo(0.1f , () => setActiveSignIcon(true)));
		}
	}

	public void pausePlatformIcons(bool b) {
		// true hides both icons without touching the stored flags; false shows them again from the
		// flags.
		noEnergy(!b && no_energy_flag);
		canBeImprovedAbove(!b && can_be_improved_flag);
	}

	/// <summary> 
	/// нужен когда идет 2 анимации одновременно - сброс карточки назад, и заливка энергии
	/// если не отменить первую - перейдет все равно в начало
	/// если отменить первую - завершит и закончит анимацию в начальном положении
	/// </summary>
	public void stopCurTweenCoroutine() {
		if (cur_tween_coroutine != null) {
			StopCoroutine(cur_tween_coroutine);
		}
	}
	/// <summary>
	/// Both tweens cancel the running one first, so only one position tween per slot runs at once;
	/// tweenLocalPos returns the object to its slot centre.
	/// </summary>
	public void tweenGlobalPos(Vector3 new_pos, float time_seconds) {
		stopCurTweenCoroutine();
		cur_tween_coroutine = StartCoroutine(TweenUI.tweenGameObjInGlobalPos(gameObject, transform.position, new_pos, time_seconds));
	}

	public void tweenLocalPos(float time_seconds) {
		stopCurTweenCoroutine();
		cur_tween_coroutine = StartCoroutine(TweenUI.tweenGameObjInLocalPos(gameObject, transform.localPosition, Vector3.zero, time_seconds));
	}


	/// <summary>
	/// Previews a swap: the target gets the bright highlight on enter and the plain one on exit. If
	/// the target holds a unit, its model slides to this hero's slot on enter (0.25 s when dragging
	/// from reserve, else 0.1 s) and back on exit, and the shadows move with it. A null hb, as when
	/// there is no previous target, is ignored.
	/// </summary>
	private void onTrigger(bool enter, HeroBrigade hb) {
		if (hb == null) {
			return;
		}
		hb.highLightBright(enter);
		hb.highLight(!enter);
		if (hb.unit != null) {
			hb.setActiveShadow(!enter);
			setActiveShadow(enter);
			float move_time = posIsReserve ? 0.25f : 0.1f;
			if (enter) {
				hb.tweenGlobalPos(transform.parent.position, move_time);
			} else {
				hb.tweenLocalPos (move_time);
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		// Only the instance being dragged reacts to triggers.
		if (drag_object != this) return;
		if (unit == null) return;
		var go_name = other.gameObject.name;
		// Accepts only colliders named with "TriggerCollider" that belong to another slot; that
		// slot's component sits on the child "InnerObj" of the collider's grandparent.
		if (go_name.IndexOf("TriggerCollider") > -1 && other.transform.parent.parent.gameObject != transform.parent.gameObject) {
			HeroBrigade go_hb = other.transform.parent.parent.Find("InnerObj").
				                            GetComponent<HeroBrigade>();
			// Melee heroes may only target melee slots, and other heroes only non-melee slots.
			if (unit.isMelee != go_hb.posIsMelee) return;
			// Unowned heroes only highlight a slot and never choose it as replacing_obj.
			if (!unit.hasOwner) {
				go_hb.highLightBright(true);
				go_hb.highLight(false);
				return;
			}
			// Switching target undoes the old preview, starts the new one and restarts the count.
			if (replacing_obj != go_hb) {
				onTrigger(false, replacing_obj);
				onTrigger(true, go_hb);
				replacing_obj = go_hb;
				trigger_cnt = 0;
			}
			trigger_cnt++;
		}
	}

	void OnTriggerExit(Collider other) {
		if (drag_object != this) return;
		if (unit == null) return;
		var go_name = other.gameObject.name;
		if (go_name.IndexOf("TriggerCollider") > -1 
			&& other.transform.parent.parent.gameObject != transform.parent.gameObject) {
			var go_hb = other.transform.parent.parent.Find("InnerObj").
				GetComponent<HeroBrigade>();
			if (unit.isMelee != go_hb.posIsMelee) return;
			if (!unit.hasOwner) {
				go_hb.highLightBright(false);
				go_hb.highLight(true);
				return;
			}
			if (go_hb == replacing_obj) {
				// The target is released only when the last of its overlapping colliders is left.
				if (--trigger_cnt <= 0) {
					onTrigger(false, go_hb);
					replacing_obj = null;
				}
			}
		}
	}
#endregion //--------------------------------------------------------------------------------------------

#region update/mouse----------------------------------------------------------------------

	private void releaseRay() {
		camera_ray = Managers.mainCamera().ScreenPointToRay(MyInput.getPosition());
		// If the ray does not hit the plane, point keeps its previous value.
		if (move_plane.Raycast(camera_ray, out ray_hit_distance)) {
			point = camera_ray.GetPoint(ray_hit_distance);
		}
	}

	private void update3DHeroPosition() {
		releaseRay();
		// Example: with kx 1 and down_pos.x 0, a hit at x = -5 is clamped to min_x and becomes
		// -3.8.
		point.x *= kx;
		point  += down_pos;
		point.x = Mathf.Max(min_x, point.x);
		point.y = Mathf.Max(min_y, Mathf.Min(max_y, point.y));
		point.z = Mathf.Max(min_z, Mathf.Min(max_z, point.z));
		transform.position = point;
	}

	/// <summary>вызывается из BrigadePanelScrollRectUI при клике на героя в резерве</summary>
	public void setWasDown() {
		was_this_hero_down = true;
		drag_object = this;
		// Horizontal drag plane through the slot's x and z at height plane_pos_y.
		move_plane = new Plane(transform.up, new Vector3(transform.parent.position.x, plane_pos_y, transform.parent.position.z));
		releaseRay();
		// For brigade slots, x is scaled by the ratio of z-distances from the camera to the hero
		// and to the hit. Example: camera z -10, hero z 2, hit z 5 gives 12 / 15 = 0.8.
		kx = posIsReserve ? 1.0f
			: (camera_ray.origin.z - transform.position.z)
				/ (camera_ray.origin.z - point.z);
		point.x *= kx;

		// Keeps the grab offset so the model does not jump to the pointer; for reserve heroes only
		// the y offset is kept, so they centre under the pointer.
		down_pos = transform.position - point;
		if (posIsReserve) {
			down_pos.x = down_pos.z = 0.0f;
		}

		root_obj.transform.localScale = down_scale;
		createDraggedAva();

		// Hides the sign icons on brigade units of the dragged hero's class while it is held.
		brigade_controller.setActiveSignIconAllBrigadeUnits(false, unit.isMelee);
	}

	/// <summary>
	/// срабатывает при перетаскивании (после работы setWasDown)
	/// </summary>
	public void setWasDrag() {
		was_drag = true;
		Managers.audioManager().playUI(SoundUIId.DRAG_HERO);
		// Unowned heroes cross-light the other class's slots and set up same-class targets, but
		// keep their shadow and skip the drag event.
		if (!unit.hasOwner) {
			setDragHasNotOwnerUnit();
			return;
		}
		if (!posIsReserve) {
			brigade_panel_scroll_rect.highLight();
		}
		setActiveShadow(false);
		UIEventManager.brigadeWasDragHero();		// чтобы юниты не бесились
		// In the tutorial no target colliders are enabled, so only a drop over the reserve panel
		// can choose a target.
		if (Managers.tutorialManager().playTutorial) return;	// в туториале не масштабируем
		if (unit.isMelee) {
			brigade_controller.pausePlatformIconsMelee(true);
			//горизонтальная рамка по добавление юнита!
			brigade_controller.highLightNearBrigadeUnits(true);
			brigade_controller.enableTriggerCollidersMelee(true);
		} else {
			brigade_controller.pausePlatformIconsFar(true);
			//горизонтальная рамка по добавление юнита!
			brigade_controller.highLightFarBrigadeUnits(true);
			brigade_controller.enableTriggerCollidersFar(true);
		}
	}

	private void setDragHasNotOwnerUnit() {
		if (unit.isMelee) {
			brigade_controller.crossLightFarUnits(true);
		} else {
			brigade_controller.crossLightMeleeUnits(true);
		}
		if (unit.isMelee) {
			brigade_controller.pausePlatformIconsMelee(true);
			//горизонтальная рамка по добавление юнита!
			brigade_controller.highLightNearBrigadeUnits(true);
			brigade_controller.enableTriggerCollidersMelee(true);
		} else {
			brigade_controller.pausePlatformIconsFar(true);
			//горизонтальная рамка по добавление юнита!
			brigade_controller.highLightFarBrigadeUnits(true);
			brigade_controller.enableTriggerCollidersFar(true);
		}
	}

	void LateUpdate()	{
		if (!was_this_hero_down || unit == null) return;
		// Release is checked before blocked_drag, so a blocked hero is still dropped and reset.
		if (!MyInput.isDown()) {
			onMouseUp();
			return;
		}
		if (blocked_drag) return;
		if (!was_drag) {
			// The first frame past the SHIFT_D threshold only starts the drag; movement begins on
			// the next frame.
			if (Vector3.Distance(mouse_pos, MyInput.getPosition()) < BrigadePanelScrollRectUI.SHIFT_D) return;
			setWasDrag();
		} else {
			if (dragged_char_ava != null)	{
				dragged_char_ava.updatePosition();
			}
			update3DHeroPosition();
		}
	}

	public void OnMouseDown() {
		// Ignores empty slots, a press already in progress, blocked clicks and input that was
		// already down before this hero was touched.
		if (unit == null) return;
		if (was_this_hero_down) return;
		if (blocked_click) return;
		if (MyInput.wasDown()) return;  // если нажат уже, выходим - нужно!
		MyInput.setLastTouchAsTouchOnDown();
		mouse_pos = MyInput.getPosition();
		setWasDown();
	}

	private void resetBrigadeScrollRectHighLights() {
		brigade_panel_scroll_rect.resetHighLight();
	}

	private void resetBrigadePlatformHighLights() {
		// Undoes what setWasDrag or setDragHasNotOwnerUnit enabled, matched on ownership and
		// class.
		if (unit == null) return;
		if (!unit.hasOwner) {
			resetBrigadePlatformHighLightsHasNotOwner();
		} else if (unit.isMelee) {
			//могли не схватить, должно всегда быть сброшено
			brigade_controller.highLightNearBrigadeUnits(false);
			brigade_controller.enableTriggerCollidersMelee(false);
		} else {
			//горизонтальная рамка по добавление юнита, если юнита не зхватил
			brigade_controller.highLightFarBrigadeUnits(false);
			brigade_controller.enableTriggerCollidersFar(false);
		}
	}

	private void resetBrigadePlatformHighLightsHasNotOwner() {
		brigade_controller.crossLightAllBrigadeUnits(false);
		brigade_controller.highLightNearBrigadeUnits(false);
		brigade_controller.enableTriggerCollidersMelee(false);
		brigade_controller.highLightFarBrigadeUnits (false);
		brigade_controller.enableTriggerCollidersFar(false);
	}

	private bool sendMove() {
		// Fails without a target; otherwise UnitsModel decides whether the unit may move to the
		// target's slot.
		if (unit == null || replacing_obj == null) return false;
		UnitPos new_pos = replacing_obj.pos_in_brigade;
		return UnitsModel.moveUnit(unit, new_pos);
	}


	private void checkHeroAboveZapas() {
		// A brigade hero dropped over the reserve panel, with no slot targeted, gets the reserve
		// slot as its target.
		if (replacing_obj == null
		    && !posIsReserve
		    && dragged_char_ava != null 
		    && dragged_char_ava.isAboveZapas) {
			replacing_obj = brigade_controller.getHeroBrigadeZapas();
		}
	}

	private void onMouseUp() {
		was_this_hero_down = false;
		MyInput.resetTouch();
		afterMove();
	}

	private void afterMove() {
#region clear
		resetBrigadePlatformHighLights();
		resetBrigadeScrollRectHighLights();
		root_obj.transform.localScale = up_scale;
		// An empty slot only refreshes its indicators and unpauses the platform icons.
		if (unit == null) {
			checkForEnergy();		
			checkForImprove();		
			brigade_controller.pausePlatformIconsMelee(false);
			brigade_controller.pausePlatformIconsFar (false);

			return;
		}
#endregion
		checkHeroAboveZapas();
		if (isReplacingObjChosen()) {
			replacing_obj.highLightBright(false);
			// When the model refuses the move, both heroes slide back to their slot centres.
			if (!sendMove()) {
				tweenLocalPos(0.1f);
				replacing_obj.tweenLocalPos(0.1f);
			} else {
				replace();
				// After the swap the target holds this hero's former slot; if that slot is the
				// reserve, its unit is cleared.
				replacing_obj.destroyIfReserve();
				replacing_obj.setActiveShadow(replacing_obj.unit != null);
				if (!replacing_obj.posIsReserve) {
					replacing_obj.checkForEnergy();		replacing_obj.checkForImprove();
				}
				if (!posIsReserve) {
					checkForEnergy();       checkForImprove();
				}
				// Any move involving the reserve refills the reserve panel list for the hero's
				// class.
				if (posIsReserve || replacing_obj.posIsReserve) {
					if (unit.isMelee) { Managers.brigadePanel().refillUnitsMelee();
					} else { Managers.brigadePanel().refillUnitsFar ();
					}
				} else {
					// ставим выбранный аватар героя
					Managers.brigadePanel().new_hero_ui.resetCurHeroAva();
				}
			}
			Managers.audioManager().playUI(SoundUIId.DROP_HERO);
		} else {
			tweenLocalPos(0.1f);
		}
		if (unit.isMelee) { brigade_controller.pausePlatformIconsMelee(false); }
		else			  { brigade_controller.pausePlatformIconsFar (false); }

		destroyIfReserve();
		setActiveShadow(true);
		replacing_obj = null;
		destroyDraggedAva();

		// Pointer released without ever passing the drag threshold on a brigade slot: opens the
		// hero info screen for this unit.
		if (unit != null && !posIsReserve && !was_drag) { // был тап
			Managers.scnManager().setViewScene(SceneLocationId.LOC_HERO_INFO, SceneLocationId.LOC_BRIGADE);
			Managers.charEditPanel().init(unit, false, false, true);
		}
		was_drag = false;
		UIEventManager.brigadeWasDropHero();  // чтобы юниты бесились
	}


	private void replace() {
		// Order matters: reparent first, then swap links and positions, size head colliders from
		// the new positions, and finally tell the controller.
		swapInnerObjs();
		swapLinks();
		swapPositions();
		setHeadColliderSize();
		replacing_obj.setHeadColliderSize();
		brigade_controller.swapHeroBrigades(pos_in_brigade, replacing_obj.pos_in_brigade);
	}

	private void setHeadColliderSize() {
		var cc = head_collider.GetComponent<CapsuleCollider>();
		// Melee slots use a lower, shorter head capsule (centre y 2.3, height 1); other slots use
		// centre y 3 and height 2.
		if (posIsMelee) {
			cc.center = new Vector3(cc.center.x, 2.3f, cc.center.z);
			cc.height = 1.0f;
		} else {
			cc.center = new Vector3(cc.center.x, 3.0f, cc.center.z);
			cc.height = 2.0f;
		}
	}

	private void swapLinks() {
		CommonFuncs.Swap(ref high_light		   , ref replacing_obj.high_light		);
		CommonFuncs.Swap(ref high_light_bright , ref replacing_obj.high_light_bright);
		CommonFuncs.Swap(ref rapid_high_light  , ref replacing_obj.rapid_high_light );
		CommonFuncs.Swap(ref cross_light	   , ref replacing_obj.cross_light		);
		CommonFuncs.Swap(ref shadow			   , ref replacing_obj.shadow			);
		CommonFuncs.Swap(ref no_energy		   , ref replacing_obj.no_energy		);
		CommonFuncs.Swap(ref trigger_collider  , ref replacing_obj.trigger_collider  );
		CommonFuncs.Swap(ref trigger_collider_extended, ref replacing_obj.trigger_collider_extended);
	}

	private void swapInnerObjs() {
		var x = transform.parent;
		var y = replacing_obj.gameObject.transform;
		// Each inner object moves under the other's slot parent; running tweens are stopped before
		// the snap to zero so they cannot move the objects afterwards.
		transform.SetParent(y.parent);
		y.SetParent(x);
		stopCurTweenCoroutine();
		replacing_obj.stopCurTweenCoroutine();
		transform.localPosition = y.localPosition = Vector3.zero;
	}

	private void swapPositions() {
		var temp = replacing_obj.pos_in_brigade;
		replacing_obj.pos_in_brigade = pos_in_brigade;
		pos_in_brigade = temp;
	}
#endregion //---------------------------------------------------------------------------

	private bool posIsMelee { get { 
			switch (pos_in_brigade) {
			case UnitPos.POS_N1: return true;
			case UnitPos.POS_N2: return true;
			case UnitPos.POS_N3: return true;
			}
			// Reserve and any position other than POS_N1..POS_N3 count as not melee.
			return false;
		}
	}
	private bool posIsReserve { 
		get { return pos_in_brigade == UnitPos.POS_RESERVE; } 
	}


	void OnEnable() {
		// Every activation restores the resting scale.
		root_obj.transform.localScale = up_scale;
	}

	public void resetMoves() {	//(при переключении видов экрана)
		// Clears all drag state and visuals when the view is switched; the shadow is restored only
		// for a held unit whose position is non-negative as an sbyte.
		was_this_hero_down = false;
		was_drag = false;
		MyInput.resetTouch();
		replacing_obj = null;
		crossLight(false);
		highLight(false);
		highLightBright(false);
		pausePlatformIcons(false);
		if ((sbyte)pos_in_brigade >= 0 && unit != null) {
			setActiveShadow(true);
		}
		brigade_panel_scroll_rect.resetHighLight();
		root_obj.transform.localScale = up_scale;
		setHeadColliderSize();
		stopCurTweenCoroutine();
		transform.localPosition = Vector3.zero;
		destroyIfReserve();

		destroyDraggedAva();
	}

	/// <summary>задается при OnPageSet, при блокировании экрана</summary>
	/// <param name="blocked_drag">If set to <c>true</c> do not drag.</param>
	/// <param name="blocked_click">If set to <c>true</c> do not click.</param>
	public void setBlockDragClick(bool blocked_drag, bool blocked_click) {
		// blocked_click stops new presses; blocked_drag only freezes movement, so a release still
		// runs afterMove.
		this.blocked_drag  = blocked_drag;
		this.blocked_click = blocked_click;
	}
}
