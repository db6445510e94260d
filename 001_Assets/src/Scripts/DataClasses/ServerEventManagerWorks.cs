/*
 * Static delegates for works (added, sped up, result collected) and for opening a workshop slot;
 * each defaults to an empty delegate, so raising one without subscribers is harmless.
 */
using UnityEngine;

public class ServerEventManagerWorks {
    public delegate void OnWorkAdded(int work_id);
    public static OnWorkAdded onWorkAdded = delegate { return; };

    public delegate void OnWorkSpeedUp(int work_id);
    public static OnWorkSpeedUp onWorkSpeedUp = delegate { return; };

    public delegate void OnWorkResultGot(int work_id);
    public static OnWorkResultGot onWorkResultGot = delegate { return; };

    public delegate void OnWorkshopSlotOpened();
    public static OnWorkshopSlotOpened onWorkshopSlotOpened = delegate { return; };
}
