/*
 * Drives one entry of a scrolling map selector. It finds its child visuals once, then shows a
 * lock, a crown or a progress readout taken from the mission model. It also rescales itself as the
 * owning MapOfMapsController reports how close the entry is to the center. A press records that
 * distance; if the entry drifts too far before release, the tap no longer slides the list to it,
 * and a release while the list still scrolls fast is ignored. A tap near the center either reports
 * the map to the controller or, when the map is locked, shakes the lock and asks for tips. init
 * must run before setScales or any click, since both read map_base.
 */
using UnityEngine;
using System;

public enum MapOfMapsItemState : byte
{
    LOCK,
    CROWN,
    PROGRESS
}

public class MapOfMapsItemUI : MonoBehaviour
{
    private GameObject go_icon3d;

    private tk2dTextMesh txt_map_name;

    private tk2dTextMesh txt_map_value;

    private GameObject spr_icon_crown;

    private GameObject spr_icon_lock;

    private tk2dUIProgressBar progress_bar;

    private MapOfMapsController map_base;

    /// <summary>
    /// Last state passed to the private setState; processClick reads it to choose between the lock
    /// feedback and a real click.
    /// </summary>
    private MapOfMapsItemState map_state;

    public byte map_id;

    /// <summary>
    /// Set by the first Awake call, after which every later call returns at once. This lets
    /// setState, setScales and onChangeLanguage call Awake by hand before Unity does without
    /// looking up children or subscribing handlers twice.
    /// </summary>
    private bool is_awaked;

    /// <summary>
    /// Used for two checks: the largest drift of distance_to_center between press and release that
    /// still lets a tap slide to this map, and the largest distance from center at which a tap is
    /// handled at all.
    /// </summary>
    private const float MAX_DISTANCE_TO_CENTER_CAN_CLICK = 0.055f;

    private const float MAX_SCROLL_VELOCITY_CAN_CLICK = 5.0f;

    private float distance_to_center;

    private float distance_at_down;

    /// <summary>
    /// True from OnDown until setScales sees distance_to_center drift more than
    /// MAX_DISTANCE_TO_CENTER_CAN_CLICK from distance_at_down; once cleared it stays false until
    /// the next press.
    /// </summary>
    private bool can_slide_to_down_map;

    private ParticleUIBase particle_ui;

    void Awake()
    {
        if (is_awaked)
        {
            return;
        }

        is_awaked = true;
        go_icon3d = transform.Find("Icon3d").gameObject;
        txt_map_name = transform.Find("MapName").GetComponent<tk2dTextMesh>();
        txt_map_value = transform.Find("MapValue").GetComponent<tk2dTextMesh>();
        spr_icon_crown = transform.Find("iconCrown").gameObject;
        spr_icon_lock = transform.Find("iconLock").gameObject;
        progress_bar = transform.Find("Progress").GetComponent<tk2dUIProgressBar>();
        progress_bar.radialSpriteBar.Build();

        tk2dUIItem button = GetComponent<tk2dUIItem>();
        button.OnRelease += OnRelease;
        button.OnDown += OnDown;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    }

    public void init(MapOfMapsController map_base, byte map_id)
    {
        this.map_base = map_base;
        this.map_id = map_id;
        onChangeLanguage();
    }

    /// <summary>
    /// Progress is read only for maps that can be opened: 100 percent shows the crown and any other
    /// value shows the percentage. A map that cannot be opened shows the lock with 0.
    /// </summary>
    public void setState()
    {
        if (MissionModel.canOpenMap(map_id))
        {
            int passed_percents = MissionModel.passedPercentsMap(map_id);
            if (passed_percents != 100)
            {
                setState(MapOfMapsItemState.PROGRESS, passed_percents);
            }
            else
            {
                setState(MapOfMapsItemState.CROWN, 100);
                return;
            }
            
        }
        else
        {
            setState(MapOfMapsItemState.LOCK, 0);
        }
    }

    private void setState(MapOfMapsItemState map_state, int value)
    {
        // Awake first, so the child references exist even when this runs before Unity has woken
        // the object.
        Awake();
        this.map_state = map_state;
        // Hide all three indicators; the switch then turns back on only the one for the new state.
        txt_map_value.gameObject.SetActive(false);
        spr_icon_crown.SetActive(false);
        spr_icon_lock.SetActive(false);

        switch (map_state)
        {
            case MapOfMapsItemState.LOCK:
                spr_icon_lock.SetActive(true);
            break;

            case MapOfMapsItemState.CROWN:
                spr_icon_crown.SetActive(true);
            break;

            case MapOfMapsItemState.PROGRESS:
                txt_map_value.gameObject.SetActive(true);
            break;
        }
        
        // The bar fills inversely to progress: 30 percent gives Value 0.7, the crown (100) gives 0
        // and the lock (0) gives 1. The text is set for every state, though only PROGRESS shows
        // it.
        progress_bar.Value = 1f - value / 100f;
        txt_map_value.text = string.Format("{0}%", value);
    }

    public void setScales(float value, float distance_to_center)
    {
        this.distance_to_center = distance_to_center;
        if (! is_awaked)
        {
            Awake();   
        }

        if (can_slide_to_down_map)
        {
            can_slide_to_down_map = Mathf.Abs(distance_to_center - distance_at_down)
                                    <= MAX_DISTANCE_TO_CENTER_CAN_CLICK;
        }
       
        // value 0 gives the controller's selected scale and name height, and value 1 the normal
        // ones; posName holds the two heights in its x and y.
        transform.localScale = Vector3.Lerp(map_base.scaleSelected, map_base.scaleNormal, value);
        txt_map_name.transform.localPosition = new Vector3(0.0f, Mathf.Lerp(map_base.posName.x, 
                                                                                  map_base.posName.y,
                                                                                  value), 
                                                                 0.0f);   
    }

    public void setBlocked(bool blocked_tap)
    {
        GetComponent<BoxCollider>().enabled = ! blocked_tap;
    }

    private void OnDown()
    {
        distance_at_down = distance_to_center;
        can_slide_to_down_map = true;
    }

    private void OnRelease()
    {
        // A release while the list scrolls faster than 5 in either direction is ignored.
        if (Mathf.Abs(MapOfMapsController.currVelocity) > MAX_SCROLL_VELOCITY_CAN_CLICK)
        {
            return;
        }

        processClick();
    }

    private void processClick()
    {
        // Tapping an item other than the selected one, with no drag since the press, only slides
        // the list to it.
        if (map_base.selectedMapId != map_id
            && can_slide_to_down_map)
        {
            map_base.slideToMap(map_id);
            return;
        }
        
        // Otherwise the tap counts only when the item sits within MAX_DISTANCE_TO_CENTER_CAN_CLICK
        // of the center.
        if (distance_to_center > MAX_DISTANCE_TO_CENTER_CAN_CLICK)
        {
            return;
        }

        if (map_state == MapOfMapsItemState.LOCK)
        {
            Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
            animateLock();
            map_base.showTipsForLockMap(map_id);
            return;
        }

        Managers.audioManager().playUI(SoundUIId.UI_MAP_CLICK_01);
        spawnParticle();
        map_base.onClickMap(map_id, true);
    }


    public void animateLock()
    {
        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(spr_icon_lock, 1, 2, 0.15f, 0.14f, 0, 0, null));
    }

    public void spawnParticle()
    {
        particleUI.spawnParticle(ParticleUIIds.UIFrameBackFlash2, "DLGLayer0", 1.0f);
    }

    public GameObject icon3d
    {
        get
        {
            return go_icon3d;
        }
    }

    void OnDisable()
    {
        particleUI.despawnParticle();   
    }

    /// <summary>
    /// Pairs with the subscription made in Awake.
    /// </summary>
    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    void onChangeLanguage()
    {
        if (! is_awaked)
        {
            Awake();   
        }

        txt_map_name.text = MissionNames.getMapName(map_id);
    }

    /// <summary>
    /// Created on first use by adding a ParticleUIBase to this object, so OnDisable adds one even
    /// if no particle was ever spawned.
    /// </summary>
    private ParticleUIBase particleUI
    {
        get
        {
            if (particle_ui == null)
            {
                particle_ui = gameObject.AddComponent<ParticleUIBase>() as ParticleUIBase;
            }

            return particle_ui;
        }
    }
}
