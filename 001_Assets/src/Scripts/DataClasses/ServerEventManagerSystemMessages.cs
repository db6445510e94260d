/*
 * Static notification hook whose empty default delegate makes raising it without subscribers
 * harmless.
 */
using UnityEngine;

public class ServerEventManagerSystemMessages {
    public delegate void OnPresavedSystemMessage();
    public static OnPresavedSystemMessage onPresavedSystemMessage = delegate { return; };
}
