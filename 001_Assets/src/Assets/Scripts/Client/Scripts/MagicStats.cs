//  here is all magic stats gui functionality
using UnityEngine;


/// <summary>
/// Shows a tooltip for one magic-skill property icon, chosen by type.
/// </summary>
public class MagicIconUI : MonoBehaviour
{
    public enum IconType
    {
        none,

        multiple,
        canBeUsedOnImmune,
        makeOnlyPhysicDamage
    }
    public MagicIconUI.IconType type;


    private void onShowTip()
    {
        // The tooltip is attached to this object's tk2dUIItem.
        Managers.tipManager().AddTooltipInfo(this.getTipMessage(this.type), this.GetComponent<tk2dUIItem>());
    }


    /// <summary>
    /// Any type without a case, none included, gives an empty string.
    /// </summary>
    private string getTipMessage(MagicIconUI.IconType icon_type)
    {
        string tmp = string.Empty;
        switch (icon_type)
        {
            case MagicIconUI.IconType.multiple:
                tmp = DialogsS.MAGIC_ICON_MULTIPLE_TOOLTIP;
                break;
            case MagicIconUI.IconType.canBeUsedOnImmune:
                tmp = DialogsS.MAGIC_ICON_CAN_BE_USED_ONIMMUNE_TOOLTIP;
                break;
            case MagicIconUI.IconType.makeOnlyPhysicDamage:
                tmp = DialogsS.MAGIC_ICON_MAKE_ONLY_PHYSIC_DAMMAGE_TOOLTIP;
                break;
        }
        return tmp;
    }
}
