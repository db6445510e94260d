// The value is the number of the ticket sprite ("ticket_<value>").
public enum TicketId : byte {
        RAID = 1,
        CHANGE_OWNER = 2
}
