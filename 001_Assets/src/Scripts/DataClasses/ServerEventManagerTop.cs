/*
 * Static notification hook whose empty default delegate makes raising it without subscribers
 * harmless.
 */
using UnityEngine;

public class ServerEventManagerTop {
    public delegate void OnTopInfo();
    public static OnTopInfo onTopInfo = delegate { return; };
}
