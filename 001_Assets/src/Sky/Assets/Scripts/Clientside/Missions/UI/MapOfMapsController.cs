/*
 * Runs a horizontal carousel of map items. Awake collects the items from the scroll content, gives
 * each an index and sets the static instance. Every LateUpdate scales items by their distance from
 * screen center and records the nearest as selected. When a swipe ends the scroll snaps to that
 * item, and clicking an openable map switches to the missions scene. On the first enable, the 3D
 * meshes for each item and the background are loaded from an asset bundle.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class MapOfMapsController : MonoBehaviour
{
	private tk2dUIScrollableArea scroll;
	private List<MapOfMapsItemUI> maps = new List<MapOfMapsItemUI>();
	private MapOfMapsItemUI selected_id;
	Coroutine move_coroutine;
	/// <summary>
	/// Holds the item count minus one as a float so map_id / maps_count yields a scroll value from
	/// 0 to 1; with eight maps, map 3 gives 3/7 ≈ 0.43.
	/// </summary>
	private float maps_count;
	private ButtonScenePassingUI btn_main_menu;

	private const float MOVE_TIME = 0.4f;
	private Vector2 POS_NAME = new Vector2(-180f, -320f);
	private Vector3 SCALE_SELECTED = new Vector3(1f, 1f, 1f);
	private Vector3 SCALE_NORMAL = new Vector3(0.7f, 0.7f, 1f);
	private const float SIZE_ITEM = 360f;

	#region INIT, UPDATE
	private void Awake()
	{
		scroll = transform.Find("ScrollRect").GetComponent<tk2dUIScrollableArea>();
		scroll.contentContainer.GetComponentsInChildren<MapOfMapsItemUI>(true, maps);

		btn_main_menu = transform.Find("btn_fast_menu").GetComponent<ButtonScenePassingUI>();

		// The name's y is minus half the screen height divided by the normal scale 0.7; a half
		// height of 700 gives -1000.
		POS_NAME.y = -CommonFuncsView.halfScreenSize.y / SCALE_NORMAL.x;

		// Each item gets a byte index, which is later used as its map id.
		for(byte b = 0; b < maps.Count; b++)
		{
			maps[b].init(this, b);
		}

		maps_count = maps.Count - 1;
		
		
		// The static instance lets currVelocity be read without a reference.
		instance = this;

		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage();
	}
	private void OnEnable()
	{
		setMainMap();

		stopMoveCoroutine();

		// Meshes load only once; the flag is set in the load callback.
		if(!isMapOfMapsLoaded)
		{
            initMainMap(MAIN_MAP_ACTS.LOC_MAIN_MAP_1);
		}
	}
	private void OnDisable()
	{
		stopWaitEndScroll();

		if(selected_id != null)
		{
			// Snaps to the last selected map when the controller is disabled.
			slideToMap(selected_id.map_id);
		}
	}

	private void OnDestroy()
	{
		SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
	}

	private void setMainMap()
	{
		foreach(MapOfMapsItemUI item in maps)
		{
			item.setState();
		}
	}
	#endregion


	#region Interactive
	public void onClickMap(byte map_id, bool use_animate = true)
	{
		if(MissionModel.canOpenMap(map_id))
		{			
			if(use_animate)
			{
				if(gameObject.activeInHierarchy)
				{
					// Waits MOVE_TIME before opening the map; nothing happens for animated clicks
					// while the object is inactive.
					StartCoroutine(TweenUI.waitAndDo(MOVE_TIME, () => goToMap(map_id), 0));
				}
			}
			else
			{
				goToMap(map_id);
			}
		}
	}
	
	public void goToMap(byte map_id)
	{
		Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMENU);
		Managers.missionRootUI().setMap(map_id);
	}
	
	/////////////////
	
	public void slideToMap(byte map_id)
	{
		// Example: with maps_count 7, map 7 gives 1 and map 0 gives 0.
		float value = map_id / maps_count;
		
		stopMoveCoroutine();
		
		// While active the move is animated; otherwise the value is set at once.
		if(gameObject.activeInHierarchy)
		{
			move_coroutine = StartCoroutine(updateScroll(value, MOVE_TIME));
		}
		else
		{
			scroll.Value = value;
		}
	}	
	#endregion
	
	
	#region TIPS
	public void showTipsForLockMap(byte map_id)
	{
		if(!MissionModel.isComeToMap(map_id))
		{
			Managers.tipManager().AddTooltipMessage(DialogsS.TOOLTIP_MAP_NOT_OPEN);
		}
		else if(!MissionModel.hasEnoughLevel(map_id))
		{
			Managers.tipManager().AddTooltipMessage(string.Format(DialogsS.TOOLTIP_MAP_NOT_OPEN_NEED_LVL,
					GlobalCache.getMissionsMap(map_id).min_level, GlobalCache.p_viewer.level.level));
		}
		else
		{
			// This branch is reached when the map was come to and the level is enough.
			Managers.tipManager().AddTooltipMessage(string.Format(DialogsS.TOOLTIP_MAP_NOT_OPEN_NEED_KEY, 3));
		}
	}
	#endregion
	
	
	#region BLOCKED
	public void setBlocked(bool blocked_move, bool blocked_tap)
	{
		setBlocked(blocked_move);

		foreach(MapOfMapsItemUI item in maps)
		{
			item.setBlocked(blocked_tap);
		}
	}

	public void setBlocked(bool blocked_move)
	{
		if(scroll)
		{
			// Disabling the scroll area stops dragging; item taps are handled separately in the
			// two-argument overload.
			scroll.enabled = !blocked_move;
		}
	}
	#endregion
	

	#region SCALE
	private void LateUpdate()
	{
		// The wait starts only once per swipe because isWaitEndScroll stays true until the
		// coroutine is stopped.
		if(!isWaitEndScroll &&  scroll.isSwipeScrollingInProgress)
		{
			startWaitEndScroll();
		}
		
		updateScale();
	}
	
	private void updateScale()
	{
		float range;
		float scale;

		foreach(MapOfMapsItemUI item in maps)
		{
			// Range is horizontal distance from x = 0 in item widths; x = 180 gives 0.5. Items
			// closer than 0.6 (216 units) become selected, and if several qualify the last one in
			// the list wins.
			range = Mathf.Abs(item.transform.position.x) / SIZE_ITEM;

			scale = Mathf.Clamp(range, 0f, 1f);
			item.setScales(scale, range);           

			if(scale < 0.6f)
			{
				selected_id = item;
			}				
		}
	}
	#endregion

	
	#region MOVE
	private IEnumerator updateScroll(float value_1, float duration)
	{
		float value_0 = scroll.Value;
		float elapsed = 0;
		
		while(elapsed < duration)
		{
			// Linear blend from the start value; the final assignment after the loop lands exactly
			// on the target.
			scroll.Value = Mathf.Lerp(value_0, value_1, elapsed / duration);
			yield return null;
			
			elapsed += tk2dUITime.deltaTime;
		}
		
		scroll.Value = value_1;
	}
	
	private void stopMoveCoroutine()
	{
		MonoBehaviourExpands.myStopCoroutine(this, ref move_coroutine);
	}
	#endregion

	#region Wait end of scroll
	private IEnumerator waitEndScroll()
	{
		while(scroll.isSwipeScrollingInProgress)
		{
			yield return new WaitForEndOfFrame();
		}

		// After the swipe stops, snaps to the item selected in the latest LateUpdate.
		slideToMap(selected_id.map_id);
		stopWaitEndScroll();
	}

	Coroutine end_scroll_coroutine;
	bool isWaitEndScroll
	{
		get{return end_scroll_coroutine != null;}
	}

	void startWaitEndScroll()
	{
		stopWaitEndScroll();

		end_scroll_coroutine = StartCoroutine(waitEndScroll());
	}

	void stopWaitEndScroll()
	{
		MonoBehaviourExpands.myStopCoroutine(this, ref end_scroll_coroutine);
	}
	#endregion


	#region GET
	public Vector2 posName
	{
		get{return POS_NAME;}
	}
	public Vector3 scaleSelected
	{
		get{return SCALE_SELECTED;}
	}	
	public Vector3 scaleNormal
	{
		get{return SCALE_NORMAL;}
	}
	public Transform getMapItemTransform(byte map_id)
	{
		return maps[map_id].transform;
	}

	public ButtonScript btnBack
	{
		get{return transform.Find("btn_fast_menu").GetComponent<ButtonScript>();}
	}

	public byte selectedMapId
	{
		get{return selected_id.map_id;}
	}
	#endregion

	#region Load Main Map
    bool is_map_of_maps_loaded = false;
	bool isMapOfMapsLoaded
	{
		get
		{
			return is_map_of_maps_loaded;
		}
	}

    private void initMainMap(MAIN_MAP_ACTS act_id)
	{
		Dbg.logFormat("MainMapUI.initMainMap( main_map_id {0} )", act_id);

		Managers.loaderManager().loadMapOfMaps(act_id, loadMapOfMapsCallback);
	}
    private void loadMapOfMapsCallback(AssetBundle asset_bundle)
	{
		// Item order is fixed: indices 0 to 7 each receive one mesh, so at least eight items are
		// needed.
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_GREEN	, maps[0].icon3d.transform, asset_bundle);
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_VILLAGE	, maps[1].icon3d.transform, asset_bundle);
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_SAND	, maps[2].icon3d.transform, asset_bundle);
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_DARK	, maps[3].icon3d.transform, asset_bundle);
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_SNOW	, maps[4].icon3d.transform, asset_bundle);
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_ASIAN	, maps[5].icon3d.transform, asset_bundle);
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_FOREST	, maps[6].icon3d.transform, asset_bundle);
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_DUNGEON	, maps[7].icon3d.transform, asset_bundle);

		// The background is parented to the controller itself and keeps its own layer, position
		// and scale.
		callbackOneItem(MAIN_MAP.LOC_MAIN_MAP_1_BACKGROUND, this.gameObject.transform, asset_bundle, false);

		// Loading is marked done before progress display stops and the GUI is unblocked.
		is_map_of_maps_loaded = true;
		
        Managers.loaderManager().stopUpdateLoadProgress();
		
        Managers.blockedGUI().unblockLoading();
	}
	
	private void callbackOneItem(MAIN_MAP main_map_id, Transform root, AssetBundle asset_bundle, bool change_layer = true)
	{
		string mesh_name = SceneNameAndPathById.getMeshNameMainMap(main_map_id);
		UnityEngine.Object obj_mesh = asset_bundle.LoadAsset(mesh_name, typeof(GameObject));
		GameObject mesh = obj_mesh as GameObject;
		// A copy of the bundle prefab is created and parented without keeping its world position.
		mesh = GameObject.Instantiate(mesh) as GameObject;
		mesh.transform.SetParent(root, false);

		if(!change_layer) return;

		LayersManager.changeLayer(mesh, "UI");// когда смотрим не сразу меняем слои а при создании , чтобы не менять его всегда

		// The position and scale reset only applies to items whose layer was changed.
		mesh.transform.localPosition = Vector3.zero;
		mesh.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Reads the velocity from the instance set in the latest Awake.
	/// </summary>
	static public float currVelocity { get{return instance.scroll.currVelocity;} }
    private static MapOfMapsController instance = null;
	
	private void onChangeLanguage()
	{
		btn_main_menu.initBtn(BaseS.MAIN_MENU, true);
	}
	#endregion

	#region tutorial
	private MapOfMapsTutorial map_of_maps_tutorial;
	/// <summary>
	/// The tutorial component is added lazily on the first call and reused afterwards.
	/// </summary>
	public MapOfMapsTutorial tutorial()
	{
		if(map_of_maps_tutorial == null)
		{
			map_of_maps_tutorial = gameObject.AddComponent<MapOfMapsTutorial>();
		}

		return map_of_maps_tutorial;
	}
	#endregion
}
