/*
 * Shows a potion picture by mapping each of three potion types to a named sprite on the child
 * called Ava.
 */
using UnityEngine;

public class PotionAvaUI : MonoBehaviour
{
    private tk2dSlicedSprite spr_potion;
    
    public tk2dSlicedSprite iconPotion
    {
        get {
            if(spr_potion == null) {
                // Looked up on first use and cached.
                spr_potion = transform.Find("Ava").GetComponent<tk2dSlicedSprite>();
            }
            return spr_potion;
        }
    }
    
    public void setAva(PotionType potion_type)
    {
        SpriteHelper sh = Managers.spriteHelper();
        
        switch(potion_type)
        {
        case PotionType.POTION_TYPE_0:
            sh.setSpriteMainLit(iconPotion, "potion_0");
            break;
        case PotionType.POTION_TYPE_1:
            sh.setSpriteMainLit(iconPotion, "potion_1");
            break;
        case PotionType.POTION_TYPE_2:
            sh.setSpriteMainLit(iconPotion, "potion_2");
            break;
         
        default:
            // Any other type is logged as an error, and the sprite keeps its previous picture.
            Dbg.logErr("PotionAvaUI.setAva( PotionType {0} )   Error! unknown potion_type", potion_type);
            break;
        }
    }
}
