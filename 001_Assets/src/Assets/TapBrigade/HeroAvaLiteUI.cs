/*
 * Puts the avatar picture of a barrack item on this object's sprite, looking the sprite up on
 * first use and caching it.
 */
using UnityEngine;

public class HeroAvaLiteUI : MonoBehaviour
{
    tk2dSlicedSprite spr_ava;
    
    tk2dSlicedSprite iconAva
    {
        get {
            if(spr_ava == null) {
                spr_ava = GetComponent<tk2dSlicedSprite>();
            }
            return spr_ava;
        }
    }
    
    public void initAva(BarrackItemId barrack_item_id)
    {
        Managers.spriteHelper().setSpriteAvaFromBIId(iconAva, barrack_item_id);
    }
}
