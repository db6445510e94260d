/*
 * Avatar in the brigade list that can be pressed, tapped and dragged. A press highlights it and
 * registers it as the active avatar with the brigade scroll panel. clickMade then opens hero
 * editing for an owned hero, or the call-hero dialog for an unowned one. While it is dragged,
 * updatePosition moves it after the pointer within limits computed once by setVars. Those limits
 * live in static fields shared by every instance. It also tracks whether the avatar is over the
 * zapas area, so that the scroll panel can be highlighted brightly.
 */
using UnityEngine;

public class CharAvaUI : MonoBehaviour
{
    private tk2dSlicedSprite spr_ava;
    private MeshRenderer mr_ava;
    private HeroAvaUI hero_ava;
    
    [HideInInspector]
    public UnitHero unit;

    /// <summary>
    /// Shared by all instances. setVars fills these on the first init with is_dragged_from_brigade,
    /// and vars_are_set prevents them from being computed again.
    /// </summary>
    static float dx, dy;
    static float multiplier = 1f;
    static float ava_width;
    static float max_drag_x;
    static float zapas_right_x;
    
    static float min_x,
                 min_y,
                 max_y;

    static bool vars_are_set = false;
    
    static bool above_zapas = false;
    
    [HideInInspector]
    public bool is_dragged_from_brigade = false;

    private bool can_tap_ava = true;
    
    private void Awake()
    {
        spr_ava = GetComponent<tk2dSlicedSprite>();
        mr_ava = GetComponent<MeshRenderer>();
        hero_ava = GetComponent<HeroAvaUI>();
    }
    
    private void setVars()
    {
        multiplier = CommonFuncsView.multiplierCamera;
        ava_width = spr_ava.dimensions.x;
        float ava_height = spr_ava.dimensions.y;
        
        dx = Screen.width / 2;
        dy = Screen.height / 2;
        
        float mask_x = Managers.brigadePanel().mask.transform.position.x;
        // The drag limit lets the avatar reach one avatar width past the mask, in input units.
        // zapas_right_x stays in world units, because checkPositionAboveZapas compares it with
        // transform.position.x.
        max_drag_x = (mask_x + ava_width) / multiplier;
        zapas_right_x = mask_x - ava_width * 3/4;

        min_x = -dx + ava_width / 2;
        min_y = -dy;
        // Leaves a margin of one and a half avatar heights at the top.
        max_y = dy - ava_height * 3/2;
        
        vars_are_set = true;
    }
    
    
    public void updatePosition()
    {
        Vector3 pos = MyInput.getPosition();
        
        // Pointer coordinates are made relative to the screen center, clamped, scaled by the
        // camera multiplier and shifted left by half the avatar width. Example: a screen width of
        // 1000 gives dx 500, so a pointer x of 700 becomes 200 before clamping.
        pos.x = Mathf.Max(min_x, Mathf.Min(max_drag_x, pos.x - dx)) * multiplier - ava_width / 2;
        pos.y = Mathf.Max(min_y, Mathf.Min(max_y, pos.y - dy)) * multiplier;
        
        // Z is kept from the current position; only x and y follow the pointer.
        pos.z = transform.position.z;
        
        transform.position = pos;
        
        // The zapas flag must be updated before the highlight check, because that check reads it.
        checkPositionAboveZapas();
        
        checkScrollHighLightBright();
    }
    
    private void checkScrollHighLightBright()
    {
        // The panel is called only on transitions. Bright highlighting turns on when the unit is
        // in the brigade, the avatar is over zapas and HeroBrigade has a drag unit owner. It drops
        // back to the normal highlight as soon as any one of these stops holding.
        if(Managers.BrigadePanelScroll().was_high_lighted_bright) {
            if(!unit.inBrigade || !isAboveZapas || !HeroBrigade.hasDragUnitOwner()) {
                highLightScrollBright(false);
            }
        }
        else {
            if(unit.inBrigade && isAboveZapas && HeroBrigade.hasDragUnitOwner()) {
                highLightScrollBright(true);
            }
        }
    }
    
    private void highLightScrollBright(bool b)
    {
        if(b) {
            Managers.BrigadePanelScroll().highLightBright();
        }
        else {
            if(Managers.BrigadePanelScroll().was_high_lighted_bright) {
                Managers.BrigadePanelScroll().highLight();
            }
        }
    }
    
    public bool isAboveZapas
    {
        get { return above_zapas; }
    }
    
    private void checkPositionAboveZapas()
    {
        // Never counts as over zapas while HeroBrigade has a replacing object chosen.
        above_zapas = (!HeroBrigade.isReplacingObjChosen() && transform.position.x < zapas_right_x);
    }
    
    public void OnMouseDown()
    {
        // Ignored if a press is already registered.
        if(MyInput.wasDown()) {
            return;
        }
        MyInput.setLastTouchAsTouchOnDown();
        
        highLight(true);
        
        Managers.BrigadePanelScroll().setActiveAva(this);
    }

    public void highLight(bool b)
    {
        // Avatars dragged from the brigade never glow.
        if(is_dragged_from_brigade) {
            return;
        }
        
        hero_ava.setEnableGlow(b, HeroAvaGlowMode.PRESS);
    }

    public void highLightBought(bool b)
    {
        if(is_dragged_from_brigade) {
            return;
        }
        
        hero_ava.setEnableGlow(b, HeroAvaGlowMode.BOUGHT);
    }

    public void setAvaColor(bool use_base_color)
    {
        hero_ava.setAvaColor(use_base_color);
    }

    public void setAvaTapBlock(bool can_tap)
    {
        can_tap_ava = can_tap;
    }

    public void init(UnitHero unit, bool is_dragged_from_brigade = false)
    {
        // Turns the component and the object back on before showing the new hero's picture.
        enabled = true;
        
        this.unit = unit;
        this.is_dragged_from_brigade = is_dragged_from_brigade;
        
        if(is_dragged_from_brigade && !vars_are_set) {
            setVars();
        }
        
        gameObject.SetActive(true);
        Managers.spriteHelper().setSpriteAvaFromBIId(spr_ava, unit.barrackItemId);
    }

    public void enabledMeshRender(bool enable)
    {
        mr_ava.enabled = enable;
    }

    public void clickMade()
    {        
        // The press glow is cleared before the guards, so it disappears even when the tap does
        // nothing else.
        highLight(false);
        
        if(unit == null) {
            return;
        }
        
        if(!can_tap_ava) {
            return;
        }
        
        // Owned heroes open the hero info scene. Unowned ones open the call-hero dialog with their
        // gold cost and color level.
        if(unit.hasOwner) {
            showCharEdit();
        }
        else {
            showCallHero();
        }
    }
    
    private void showCharEdit()
    {
        Managers.scnManager().setViewScene(SceneLocationId.LOC_HERO_INFO, SceneLocationId.LOC_BRIGADE);
        
        Managers.charEditPanel().init(unit, false, false, true);
    }
    
    private void showCallHero()
    {
        Managers.dlgManager().AddDlgCallHero(unit.barrackItemId, unit.basic_data.goldCost, unit.colorLevel);
    }
    
    
} // class CharAvaUI
