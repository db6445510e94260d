/*
 * Shows a ticket icon with a count beside it in three cases: raid tickets the player holds,
 * change-owner tickets against the cost of one item transfer, and the raid tickets a subscription
 * grants. Each setter swaps the child TicketAvaUI sprite and rewrites the child text mesh, so
 * Awake must run first to find both children.
 */
using UnityEngine;

public class TicketAvaCountUI : MonoBehaviour {
    private TicketAvaUI ticket_icon;
    private tk2dTextMesh tm_count;

    protected virtual void Awake() {
        ticket_icon = GetComponentInChildren<TicketAvaUI>();
        tm_count = GetComponentInChildren<tk2dTextMesh>();
    }

    public virtual void setRaidTickets() {
        ticket_icon.setReidTickets();
        tm_count.text = string.Format("x{0}", GlobalCache.p_viewer.person_tickets_info.raid_tickets);
        // The gradient index is 1 when the count is positive and 7 at zero or below.
        tm_count.textureGradient = GlobalCache.p_viewer.person_tickets_info.raid_tickets > 0 ? 1 : 7;
    }

    public virtual void setChangeOwner(UserItem user_item) {
        ticket_icon.setChangeOwnerTickets();
        // Reset to 0 before the two-colour helper applies its own gradient.
        tm_count.textureGradient = 0;
        bool isFree = InventoryModel.isChangeItemOwnerForFree(user_item);
        TextGradient text_gradient = InventoryModel.hasTicketsForChangeOwner(user_item) ? TextGradient.YELLOW : TextGradient.WAX;
        // For example, 3 tickets with a paid transfer give "3/1", and a free transfer gives "3/0".
        // The colour is yellow when the player has enough tickets and wax when not.
        tk2dTextMeshExpands.textWith2Colors(tm_count, "{0}/{1}", text_gradient, GlobalCache.p_viewer.person_tickets_info.change_owner_tickets, isFree ? 0 : 1);
    }

    public void setBankTickets(SubscriptionId subscription_id) {
        ticket_icon.setReidTickets();
        int raid_tickets_first_day = BankModel.raidTicketsFirstDayBySubscription(subscription_id);
	    int raid_tickets_per_day = BankModel.raidTicketsPerDayBySubscription(subscription_id);
        tm_count.textureGradient = 6;
        // The first-day amount and the per-day amount are inserted into the localized confirmation
        // string.
        tk2dTextMeshExpands.scaledTextWith3Colors(tm_count, DialogsS.DLG_BUY_SUBSCRIPTION_CONFIRM_TICKET,
            TextGradient.WAX, raid_tickets_first_day,
            TextGradient.WAX, raid_tickets_per_day);
    }
}
