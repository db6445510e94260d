/*
 * Draws one hero avatar with optional overlays: a colored glow, a death cross with grayscale, or a
 * no-avatar placeholder. Each of initAva, setNoAva and setDie starts from resetAva, which restores
 * the plain visible picture and hides all overlays. As a result, those states do not stack on
 * earlier ones. Glow colors come from UIConst and are chosen by HeroAvaGlowMode.
 */
using UnityEngine;


public class HeroAvaUI : MonoBehaviour
{
    /// <summary>
    /// Set only by initAva; setNoAva and setDie leave it unchanged.
    /// </summary>
    public BarrackItemId barrack_item_id { get; private set; }
    
    private tk2dSlicedSprite spr_ava;
    private MeshRenderer ava_mesh_renderer;
    
    private GameObject go_high_light;
    private tk2dSlicedSprite spr_high_light;

    private GameObject go_die_cross;
    
    private GameObject go_no_ava;
    
    
    private void Awake()
    {
        spr_ava = GetComponent<tk2dSlicedSprite>();
        ava_mesh_renderer = GetComponent<MeshRenderer>();
        
        // The overlays are found by name, so the object needs children called HighLight, DieCross
        // and NoAva.
        go_high_light = transform.Find("HighLight").gameObject;
        spr_high_light = go_high_light.GetComponent<tk2dSlicedSprite>();
        
        go_die_cross = transform.Find("DieCross").gameObject;
        
        go_no_ava = transform.Find("NoAva").gameObject;
    }
    
    
    public void initAva(BarrackItemId barrack_item_id)
    {
        resetAva();
        
        Managers.spriteHelper().setSpriteAvaFromBIId(spr_ava, barrack_item_id);
        
        this.barrack_item_id = barrack_item_id;
    }
    
    public void setEnableGlow(bool enable = false, HeroAvaGlowMode cur_mode = HeroAvaGlowMode.NONE)
    {
        // Disabling only hides the glow object and keeps its last color.
        go_high_light.SetActive(enable);
        if(!enable) {
            return;
        }
        
        switch(cur_mode)
        {
        case HeroAvaGlowMode.PRESS:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_PRESS);
            break;
        case HeroAvaGlowMode.BOUGHT:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_BOUGHT);
            break;
        case HeroAvaGlowMode.ATTAKER:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_ATTAKER);
            break;
        case HeroAvaGlowMode.TARGET_HIT:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_TARGET_HIT);
            break;
        case HeroAvaGlowMode.TARGET_MAGIC_ENEMY:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY);
            break;
        case HeroAvaGlowMode.TARGET_MAGIC_ALLY:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY);
            break;
        case HeroAvaGlowMode.ASTRAL:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_ASTRAL);
            break;
        case HeroAvaGlowMode.LEVEL_UP:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_LEVEL_UP);
            break;
            
        // NONE and any unlisted mode use the NONE color.
        default:
            setEnableGlow(UIConst.CLR_AVA_HIGH_LIGHT_NONE);
            break;
        }
        
    }
    
    
    private void setEnableGlow(Color clr_glow)
    {
        spr_high_light.color = clr_glow;
    }
    
    
    public void setNoAva()
    {
        resetAva();
        
        // Only the picture's renderer is turned off, and the placeholder shows in its place.
        ava_mesh_renderer.enabled = false;
        
        go_no_ava.SetActive(true);
    }
    
    public void setDie()
    {
        resetAva();
        
        setAvaGrayscale(true);
        
        go_die_cross.SetActive(true);
    }
    
    public void setAvaColor(bool use_base_color)
    {
        spr_ava.color = use_base_color ? UIConst.CLR_AVA_BASE : UIConst.CLR_AVA_GHOST;
    }

    private void resetAva()
    {
        // Covers calls made before Unity has run Awake on this object.
        if(!ava_mesh_renderer) {
            Awake();
        }
        
        ava_mesh_renderer.enabled = true;
        
        setAvaGrayscale(false);
        
        go_high_light.SetActive(false);
        
        go_die_cross.SetActive(false);
        
        go_no_ava.SetActive(false);
    }
    
    public void setAvaGrayscale(bool grayscale)
    {
        float f = grayscale ? 1.0f : 0f;
        // Renderer.material gives this renderer its own material instance, so the flag changes
        // only this avatar. The value is 1 when grayscale is requested and 0 otherwise.
        ava_mesh_renderer.material.SetFloat("_isGrayscale", f);
    }
    
    
} // class HeroAvaUI
