/*
 * Switches its own sliced sprite between the raid and change-owner ticket icons; Awake must have
 * run before either setter is called.
 */
using UnityEngine;

public class TicketAvaUI : MonoBehaviour {
    private tk2dSlicedSprite ss_icon;

    protected virtual void Awake() {
        ss_icon = GetComponent<tk2dSlicedSprite>();
    }

    public void setChangeOwnerTickets() {
        Managers.spriteHelper().setSpriteTicketId(ss_icon, TicketId.CHANGE_OWNER);
    }

    public void setReidTickets() {
        Managers.spriteHelper().setSpriteTicketId(ss_icon, TicketId.RAID);
    }
}
