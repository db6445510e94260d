/*
 * Base behaviour for one mission marker on the map. The map calls setComponent after adding this
 * component. setComponent reads the MissionSettingUI and spawns the marker prefab from the pool.
 * It caches child objects, renderers, the collider and named sub-objects, then wires states
 * specific to the mission type. updateState then drives the visuals from the number of passed
 * missions: lock contrast, active light, path, road, stars, and prize or portal states. Taps go
 * through the mouse callbacks, which filter out drags, open tooltips and blocked taps before
 * starting the subclass's click coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public abstract class BaseMissionUI : MonoBehaviour
{
    public byte         mission_id;
    public StarsUI      stars_plane;
    public PathUI       path;
    public RoadUI       road;
    public QuestUI      quest;

    public MissionDoneInfo mission_state;

    public GameObject   active_mission;
    public GameObject   selected_mission;

    public GameObject   enable_state;
    public GameObject   disable_state;

    public MissionSettingUI mission_setting;

    /// <summary>
    /// Filled lazily by the baseMap property with FindObjectOfType, so only the first access
    /// searches the scene.
    /// </summary>
    BaseMap     map;
    BoxCollider box_collider;

    /// <summary>
    /// PARTICLE_DELAY is how many seconds the click particle stays visible; SELCTED_DELAY is
    /// exposed to subclasses.
    /// </summary>
    protected const float  SELCTED_DELAY   = 0.7f;
    const         float  PARTICLE_DELAY    = 1.40f;

    IEnumerator clicked_coroutine;

    protected UIMissionTypes mission_type = UIMissionTypes.None;

    List<GameObject>   all_obj  = new List<GameObject>();
    List<MeshRenderer> all_mesh = new List<MeshRenderer>();

    protected bool   is_outline_now = false;

    protected bool   is_active = false;

    bool is_blocked_tap = false;

    Vector3 down_pos = Vector3.zero;

    /// <summary>
    /// Starts true so that the first updateState never reports a mission as newly opened.
    /// </summary>
    protected bool last_is_todo = true;
    public bool isOpenInLastUpdate {get; protected set;}

    protected BaseMap baseMap
    {
        get
        {
            return map ?? (map = FindObjectOfType<BaseMap>());
        }
    }

    public Vector3 position
    {
        get
        {
            // Valid only after setComponent has cached the BoxCollider.
            return box_collider.transform.position;
        }
    }

    protected virtual void OnMouseDown()
    {
        down_pos = Input.mousePosition;
        setMatOutline();
    }

    void OnMouseUp()
    {
        setMatDefault();
    }

    void OnMouseExit()
    {
        setMatDefault();
    }

    protected void stopOnMouseUpAsButtonCoroutine()
    {
        StopCoroutine(clicked_coroutine);
        clicked_coroutine = null;
    }

    void OnMouseUpAsButton()
    {
        // Uses the press position stored in OnMouseDown; a touch judged to be scrolling is not
        // treated as a click.
        if (CommonFuncsView.isScrollableTouch(down_pos))
            return;

        // An open tooltip takes the tap: the tooltip is closed and the mission is not clicked.
        if (Managers.tipManager().isTooltipInfoOpened)
        {
            Managers.tipManager().closeTip();
            return;
        }
        
        if (is_blocked_tap)
        {
            return;
        }

        // A running click coroutine is stopped first, so only the latest tap's coroutine keeps
        // running.
        if(clicked_coroutine != null)
        {
            StopCoroutine(clicked_coroutine);
        }
        
        clicked_coroutine = onMouseUpAsButtonCoroutine();
        StartCoroutine(clicked_coroutine);
    }

    protected abstract IEnumerator onMouseUpAsButtonCoroutine();

    protected bool hasStarsPlane()
    {
        return stars_plane != null;
    }

    void setMatOutline()
    {
        is_outline_now = true;
    }

    protected void setMatDefault()
    {
        is_outline_now = false;
    }

    protected void playClickParticle()
    {
        if (selected_mission == null)
            return;

        // Shows the selection particle, then hides it again after PARTICLE_DELAY seconds.
        selected_mission.SetActive(true);

        StartCoroutine(TweenUI.waitAndDo(PARTICLE_DELAY, () => { selected_mission.SetActive(false); }));
    }

    public void fillQuestComponent()
    {
        // Only a child named "State" receives a QuestUI, and only once; without that child, quest
        // stays unset.
        GameObject quest_go = CommonFuncsView.getChildrenByName(gameObject, "State");
        if (!quest_go)
            return;

        if (quest_go.GetComponent<QuestUI>() != null)
            return;

        QuestUI stars = quest_go.AddComponent<QuestUI>(); // add stars component

        quest = stars;

        stars.fillQuestComponent();
    }

    public void fillStarsComponent()
    {
        var obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach(var i in obj)
        {
            // Every child whose name starts with "Stars" and lacks a StarsUI gets one; if there
            // are several, stars_plane ends up as the last one added.
            if(i.gameObject.name.IndexOf("Stars") == 0)
            {
                if(i.gameObject.GetComponent<StarsUI>() != null)
                    continue;

                StarsUI stars = i.gameObject.AddComponent<StarsUI>(); // add stars component

                stars_plane = stars;

                stars.fillStarsForEditor();
            }
        }
    }

    protected virtual UIMissionTypes getMissionPrefabType()
    {
        UIMissionTypes result = getMissionPrefabTypeBySetting();
        return(result);
    }

    protected UIMissionTypes getMissionPrefabTypeBySetting()
    {
        return mission_setting.type;
    }

    protected virtual void spawnPrefab()
    {
        var missionType = mission_type;
        GameObject prefab = MissionItemPool.getItemByIdForMissionMap(missionType);

        setPrefabGO(prefab);
    }

    protected void setPrefabGO(GameObject go)
    {
        go.transform.localScale     = Vector3.one;
        // Setting parent keeps the world pose, so local position and rotation are reset afterwards
        // to put the prefab at the mission's origin.
        go.transform.parent         = transform;
        go.transform.localPosition  = Vector3.zero;
        go.transform.localRotation  = Quaternion.identity;
    }

    void setPointers()
    {
        GameObject pointer_0 = CommonFuncsView.getChildrenByName(gameObject, "Pointer_Cont_0");
        GameObject pointer_1 = CommonFuncsView.getChildrenByName(gameObject, "Pointer_Cont_1");

        if (pointer_0)
        {
            // pointer_count 0 hides both pointers, 1 shows only the first, and 2 or more shows
            // both; each pointer is turned around its Y axis by its own angle.
            pointer_0.SetActive(mission_setting.pointer_count > 0);
            pointer_0.transform.localEulerAngles = new Vector3(0.0f, mission_setting.pointer_angle_0, 0.0f);
        }

        if (pointer_1)
        {
            pointer_1.SetActive(mission_setting.pointer_count > 1);
            pointer_1.transform.localEulerAngles = new Vector3(0.0f, mission_setting.pointer_angle_1, 0.0f);
        }
    }

    public void setComponent()
    {
        // Order matters: the setting is read before the type is derived from it, and the prefab is
        // spawned before child objects, renderers and named parts are gathered, so those include
        // the prefab's children.
        mission_setting = GetComponent<MissionSettingUI>();
        mission_type = getMissionPrefabType();

        spawnPrefab();

        setPointers();

        fillObj();
        fillMesh();

        setCollider();

        fillStarsComponent();

        fillActiveLightComponent();
        fillSelectedComponent();

        if (mission_type == UIMissionTypes.Portal || mission_type == UIMissionTypes.PortalInMainMenu)
        {
            fillDisableEnableStatePortal();
        }

        if (mission_type == UIMissionTypes.Quest)
        {
            fillQuestComponent();
        }

        if (mission_type == UIMissionTypes.Prize)
        {
            fillDisableEnableStatePrize();
        }

        // Any camera zoom clears the press outline.
        CameraEventManager.onChangeZoom += onZoomChanged;
    }

    void onZoomChanged(float delta, Vector2 zoom_pos)
    {
        is_outline_now = false;
    }

    void fillSelectedComponent()
    {
        var obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach(var i in obj)
        {
            // Names starting with either particle prefix qualify; the last matching non-clone
            // object wins and starts hidden.
            if (i.gameObject.name.IndexOf("Selected_Particle") == 0 || 
                i.gameObject.name.IndexOf("SelectedPortal_Particle") == 0)
            {
                if(i.gameObject.name.IndexOf("Clone") == -1) // Avoid the object multiplication
                {
                    selected_mission = i.gameObject;
                    selected_mission.SetActive(false);
                }
            }
        }
    }

    void fillActiveLightComponent()
    {
        var obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach(var i in obj)
        {
            if(i.gameObject.name.IndexOf("ActiveMissionLight") == 0)
            {
                active_mission = i.gameObject;
                // Hidden until updateState marks this mission active.
                active_mission.SetActive(false);
            }
        }
    }

    void fillDisableEnableStatePortal()
    {
        var obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach(var i in obj)
        {
            if(i.gameObject.name.IndexOf("Portal_active") == 0)
            {
                enable_state = i.gameObject;
            }
        }
    }

    void fillDisableEnableStatePrize()
    {
        var obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach(var i in obj)
        {
            if(i.gameObject.name.IndexOf("Prize_Mission_Close") == 0)
            {
                enable_state = i.gameObject;
            }

            if(i.gameObject.name.IndexOf("Prize_Mission_Open") == 0)
            {
                disable_state = i.gameObject;
            }
        }
    }

    void fillObj()
    {
        all_obj.Clear();

        // Without the includeInactive flag, only active children are collected, and the mission
        // object itself is left out.
        var obj = GetComponentsInChildren<Transform>();
        foreach (var i in obj)
        {
            if (i.gameObject == gameObject)
                continue;

            all_obj.Add(i.gameObject);
        }
    }

    void fillMesh()
    {
        all_mesh.Clear();

        // Only renderers on active objects are collected; these are the ones setOpened recolours.
        var mesh = GetComponentsInChildren<MeshRenderer>();
        foreach(var i in mesh)
        {
            all_mesh.Add(i);
        }
    }

    void setCollider()
    {
        box_collider = gameObject.GetComponent<BoxCollider>();
    }

    public void updateState(byte mission_passed)
    {
        // Example with mission_passed 3: ids 0 to 4 are to-do and only id 4 is active. The sum is
        // computed as int, so 255 + 1 does not wrap.
        bool is_todo = mission_passed + 1 >= mission_id;
        // True only on the update in which the mission changes from locked to to-do.
        isOpenInLastUpdate = is_todo && !last_is_todo;
        last_is_todo = is_todo;

        if (selected_mission != null)
        {
            selected_mission.SetActive(false);
        }

        setOpened(is_todo);

        is_active = is_todo && mission_id == mission_passed + 1;

        if(active_mission != null)
        {
            active_mission.SetActive(is_active);
        }

        Dbg.logFormat("BaseMissionUI.updateState( mission_passed {0} )  is_todo {1}  is_active {2}", mission_passed, is_todo, is_active);
        
        if(path != null)
        {
            path.setOpened(is_active);
        }

        if(road != null)
        {
            road.setOpened(is_todo, is_active);
        }

        if(hasStarsPlane())
        {
            stars_plane.setOnOffAllStars(is_todo);
            if(is_todo)
            {
                // The active mission shows zero stars and earlier to-do missions show one.
                stars_plane.setStars(is_active ? (byte)0 : (byte)1);
            }
        }

        if(mission_type == UIMissionTypes.Prize)
        {
            // For a prize, the closed object shows while the mission is locked or active, and the
            // open object shows once it is passed; both objects must have been found in
            // setComponent.
            bool is_flag = !is_active && is_todo;
            enable_state.SetActive(!is_flag);
            disable_state.SetActive(is_flag);           
        }

        if(mission_type == UIMissionTypes.PortalInMainMenu || mission_type == UIMissionTypes.Portal)
        {
            enable_state.SetActive(true);
        }
    }

    protected void setOpened(bool is_todo)
    {
        float contrast = 0f;

        // Locked missions get contrast 0.8; open ones get 0.
        if (!is_todo)
        {
            contrast = 0.8f;
        }
        else
        {
            contrast = 0f;
        }

        foreach(MeshRenderer r in all_mesh)
        {
            // Reading .material gives each renderer its own material instance, so the change
            // affects only this mission's renderers.
            r.material.SetFloat("_Contrast", contrast);
        }
    }

    void OnEnable()
    {
        SkyViewEventManager.setBlockTapCamera += setBlockTap;
        // Subscribes, then syncs with the camera manager's current block state; OnDisable
        // unsubscribes and clears the block.
        setBlockTap(Managers.mainCameraManager().isBlockedTap);
    }

    void OnDisable()
    {
        SkyViewEventManager.setBlockTapCamera -= setBlockTap;
        setBlockTap(false);
    }

    public void setBlockTap(bool blocked = false)
    {
        is_blocked_tap = blocked;
    }
}
