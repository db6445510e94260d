/*
 * Shows a stone icon on the sliced sprite of its own object and maps stone types to localized
 * names. CountStoneUI extends it, and AddWorkUI uses both the icon and the name lookup.
 */
using UnityEngine;

public class StoneItemUI : MonoBehaviour {

    private tk2dSlicedSprite ss_icon;

    /// <summary>
    /// The sprite on the same object is looked up once, then cached.
    /// </summary>
    public tk2dSlicedSprite stoneIcon {
        get {
            if (ss_icon == null) {
                ss_icon = GetComponent<tk2dSlicedSprite>();
            }
            return ss_icon;
        }
    }

    public virtual void selectIcon(StoneType stone_type) {
        // The enum value is cast to a byte and used as the sprite id.
        Managers.spriteHelper().setSpriteStoneFromId(stoneIcon, (byte)stone_type);
    }

    public static string getStoneName(StoneType stone_type) {
        switch (stone_type) {
            case StoneType.STONE_TYPE_0: return WorkshopS.STONE_NAME0;
            case StoneType.STONE_TYPE_1: return WorkshopS.STONE_NAME1;
            case StoneType.STONE_TYPE_2: return WorkshopS.STONE_NAME2;
            case StoneType.STONE_TYPE_3: return WorkshopS.STONE_NAME3;
            case StoneType.STONE_TYPE_4: return WorkshopS.STONE_NAME4;
            case StoneType.STONE_TYPE_5: return WorkshopS.STONE_NAME5;
            case StoneType.STONE_TYPE_6: return WorkshopS.STONE_NAME6;
            case StoneType.STONE_TYPE_7: return WorkshopS.STONE_NAME7;
            // Types outside STONE_TYPE_0 through STONE_TYPE_7, including STONE_TYPE_UNKNOWN, have
            // no name and return null.
            default: return null;
        }
    }

}
